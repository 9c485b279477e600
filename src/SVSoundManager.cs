using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// Plays the game's sound events. It reads the sound data from the embedded Data/Sounds.json when
/// it wakes. The sound files are missing art, so an event plays a silent clip of its length, named
/// after the event, on a slot: an AudioSource on a child object, reused once it is idle. One slot
/// carries the music, whose volume fades.
/// </summary>
public class SVSoundManager : MonoBehaviour
{
	private const int kFrequency = 44100;

	public static SVSoundManager instance { get; private set; }

	private Dictionary<string, ProtoSound> m_sounds;
	private List<AudioSource> m_slots = new List<AudioSource>();
	private int m_musicSlot = -1;
	private float m_musicTargetVolume;
	private float m_musicFadeSpeed;
	private List<KeyValuePair<string, int>> m_stopped = new List<KeyValuePair<string, int>>();

	private void Awake()
	{
		instance = this;
		JsonSerializerOptions options = new JsonSerializerOptions();
		options.Converters.Add(new JsonStringEnumConverter());
		using (Stream data = typeof(SVSoundManager).Assembly.GetManifestResourceStream("Data.Sounds.json"))
		{
			m_sounds = JsonSerializer.Deserialize<Dictionary<string, ProtoSound>>(data, options);
		}
	}

	/// <summary>
	/// Announces the stops kept since the last frame, then moves the music's volume toward its fade
	/// target at the speed the last fade set.
	/// </summary>
	private void Update()
	{
		AnnounceStops(-1);
		if (m_musicSlot != -1)
		{
			AudioSource music = m_slots[m_musicSlot];
			music.volume = Mathf.MoveTowards(music.volume, m_musicTargetVolume, m_musicFadeSpeed * Time.unscaledDeltaTime);
		}
	}

	/// <summary>
	/// Plays the event on the first idle slot other than the music's (a new slot when all are busy)
	/// and returns the slot, or -1 when the id has no sound data. With a script the source takes its
	/// settings and plays at its object; without one it plays in 2D. The debug flag is not read: the
	/// manager logs nothing.
	/// </summary>
	public int PlaySoundEvent(string soundId, bool debug, IAM3_SoundScript script)
	{
		ProtoSound sound = IAM3_GetSoundData(soundId);
		if (sound == null)
		{
			return -1;
		}
		int slot = 0;
		while (slot < m_slots.Count && (m_slots[slot].isPlaying || slot == m_musicSlot))
		{
			++slot;
		}
		if (slot == m_slots.Count)
		{
			GameObject slotObject = new GameObject("Slot " + slot);
			slotObject.transform.SetParent(transform, false);
			m_slots.Add(slotObject.AddComponent<AudioSource>());
		}
		// A stop kept for this slot is announced before the slot is reused, so the stop does not
		// take the new play's entries with it.
		AnnounceStops(slot);
		AudioSource source = m_slots[slot];
		source.clip = AudioClip.Create(soundId, (int)(sound.Length * kFrequency), 1, kFrequency, false);
		source.volume = 1f;
		if (script != null)
		{
			source.transform.position = script.transform.position;
			ApplySettings(source, script);
		}
		else
		{
			source.spatialBlend = 0f;
		}
		source.Play();
		return slot;
	}

	/// <summary>
	/// Gives the source the script's spatial blend, doppler level and distances: the game-board
	/// distances when the script's object sits under the board's root, else the scene ones.
	/// </summary>
	public static void ApplySettings(AudioSource source, IAM3_SoundScript script)
	{
		source.spatialBlend = script.SpatialBlend;
		source.dopplerLevel = script.DopplerLevel;
		bool onBoard = GameSession.RackView != null && script.transform.IsChildOf(GameSession.RackView._root.transform);
		source.minDistance = onBoard ? script.MinGameBoardDist : script.MinSceneDist;
		source.maxDistance = onBoard ? script.MaxGameBoardDist : script.MaxSceneDist;
	}

	public bool IAM3_IsSoundIdAndSlotPlaying(string soundId, int slot)
	{
		return slot >= 0 && slot < m_slots.Count && m_slots[slot].isPlaying && m_slots[slot].clip.name == soundId;
	}

	public bool IAM3_IsSoundIdPlaying(string soundId)
	{
		for (int i = 0; i < m_slots.Count; ++i)
		{
			if (IAM3_IsSoundIdAndSlotPlaying(soundId, i))
			{
				return true;
			}
		}
		return false;
	}

	public ProtoSound IAM3_GetSoundData(string soundId)
	{
		ProtoSound sound;
		m_sounds.TryGetValue(soundId, out sound);
		return sound;
	}

	/// <summary>
	/// Stops the event on that slot, or on every slot playing it when the slot is -1.
	/// </summary>
	public void StopSoundEvent(string soundId, int slot)
	{
		for (int i = 0; i < m_slots.Count; ++i)
		{
			if ((slot == -1 || slot == i) && IAM3_IsSoundIdAndSlotPlaying(soundId, i))
			{
				StopSlot(i);
			}
		}
	}

	public void StopAllSounds(ProtoSoundGroup group)
	{
		IAM3_StopAllSoundsContaining(string.Empty, group);
	}

	/// <summary>
	/// Stops every playing event of the group whose id contains the text.
	/// </summary>
	public void IAM3_StopAllSoundsContaining(string match, ProtoSoundGroup group)
	{
		for (int i = 0; i < m_slots.Count; ++i)
		{
			string soundId = m_slots[i].isPlaying ? m_slots[i].clip.name : null;
			if (soundId != null && soundId.Contains(match) && m_sounds[soundId].Group == group)
			{
				StopSlot(i);
			}
		}
	}

	/// <summary>
	/// Plays the event as the music, fading in from silence over fadeInTime, and stops the music it
	/// replaces. Unless restart is set, the music already playing under this id keeps its place and
	/// fades in from its present volume over fadeInTime, which is why the title stops its music
	/// before playing it again from the start.
	/// </summary>
	public void PlayMusic(string soundId, float fadeInTime, bool restart)
	{
		if (!restart && IAM3_IsSoundIdAndSlotPlaying(soundId, m_musicSlot))
		{
			FadeMusic(fadeInTime, true);
			return;
		}
		if (m_musicSlot != -1)
		{
			StopSoundEvent(m_slots[m_musicSlot].clip.name, m_musicSlot);
		}
		// The old music's slot is freed first, so the new music may take it.
		m_musicSlot = -1;
		m_musicSlot = PlaySoundEvent(soundId, GameSounds.bDebugSounds, null);
		if (m_musicSlot != -1)
		{
			m_slots[m_musicSlot].volume = 0f;
			FadeMusic(fadeInTime, true);
		}
	}

	/// <summary>
	/// Fades the music's volume to full when fadeIn, else to silence, over fadeTime. Faded out, the
	/// music keeps playing silently until it is stopped.
	/// </summary>
	public void FadeMusic(float fadeTime, bool fadeIn)
	{
		m_musicTargetVolume = fadeIn ? 1f : 0f;
		m_musicFadeSpeed = 1f / fadeTime;
	}

	/// <summary>
	/// Stops the slot and keeps the stop for Update to announce with kSoundStopped, which the sound
	/// scripts listen for: they ask for stops while walking their sound lists, which the signal
	/// changes.
	/// </summary>
	private void StopSlot(int slot)
	{
		m_stopped.Add(new KeyValuePair<string, int>(m_slots[slot].clip.name, slot));
		m_slots[slot].Stop();
	}

	/// <summary>
	/// Announces with kSoundStopped the stops kept for that slot, or for every slot when it is -1.
	/// </summary>
	private void AnnounceStops(int slot)
	{
		for (int i = 0; i < m_stopped.Count; ++i)
		{
			KeyValuePair<string, int> stop = m_stopped[i];
			if (slot == -1 || slot == stop.Value)
			{
				m_stopped.RemoveAt(i--);
				FenroRiaSignalManager.Instance.EmitSignal(FenroRiaSignalManager.kSoundStopped, stop.Key, stop.Value);
			}
		}
	}
}
