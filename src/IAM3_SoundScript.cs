/*
 * Plays sound effects for a GameObject through SVSoundManager and records the id and slot of each
 * sound it starts, so it can stop its own sounds later. Serialized lists set which sounds play at
 * Start (optionally after a delay that Update counts down) and which play on destroy. Signals
 * subscribed in Start tell it when a sound stopped, when the sound scene resets and when 3D
 * playback is disabled. Every play variant ends in PlaySFX3D and adds its own rules on top: random
 * choice among ids with a numeric suffix, a "not already playing" check, per-id cooldowns, and
 * per-id play budgets that refill after the sound has been silent long enough. Update advances all
 * of these timers and prunes finished sounds. Without a manager, or for a 3D sound while 3D is
 * disabled, the clip instead plays on an AudioSource added to this object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VelvaLia.Util.Impl;
using VelvaLia.Spline;

public class IAM3_SoundScript : MonoBehaviour
{
	public static string kSoundTag = "IAM3 Sound";
	/// <summary>
	/// Seconds a repeat entry's sound must stay not playing before Update restores its
	/// m_repeatCount; the Cycle2 methods use 30 seconds instead.
	/// </summary>
	private static float kAudioRepeatResetTime = 60f;
	
	[System.Serializable]
	public class SoundEntry
	{
		public string m_soundId;
		public bool m_isRandomVariant;
		public bool m_playOneTime;
		public bool m_is3d;
		public float m_delay;
		private float m_timer;
		
		public float Timer
		{
			get { return m_timer; }
			set { m_timer = value; }
		}
	}
	
	/// <summary>
	/// One started instance, as a sound id and the slot the manager returned for it; stopping and
	/// the "still playing" checks use the pair.
	/// </summary>
	public class ActiveSoundEntry
	{
		public string m_soundId;
		public int m_slot;
	}
	
	/// <summary>
	/// Play budget for one key: m_initRepeatCount is the refill value, m_repeatCount the plays left
	/// (-1 for no limit), m_slot the last slot played. m_soundId is set only by the random-range
	/// paths, to the variant actually chosen; elsewhere it stays null.
	/// </summary>
	public class AudioRepeatEntry
	{
		public int m_initRepeatCount;
		public int m_repeatCount;
		public float m_resetTimer;
		public int m_slot = -1;
		public string m_soundId;
	}

	/// <summary>
	/// m_interval is fixed when the entry is created; m_timer counts down in Update, and a play is
	/// allowed at or below zero.
	/// </summary>
	public class AudioCooldown
	{
		public float m_interval;
		public float m_timer;
	}
	
	[SerializeField]
	private string m_stopMatchingOnStart = string.Empty;
	[SerializeField]
	private bool m_stopSoundsOnDestroy = true;
	[SerializeField]
	private List<SoundEntry> m_startSounds = new List<SoundEntry>();
	[SerializeField]
	private List<SoundEntry> m_destroySounds = new List<SoundEntry>();
	[SerializeField]
	private float m_minSceneDist = 1400.0f;
	[SerializeField]
	private float m_maxSceneDist = 60000.0f;
	[SerializeField]
	private float m_minGameBoardDist = 10.0f;
	[SerializeField]
	private float m_maxGameBoardDist = 60.0f;	
	[SerializeField]
	private float m_spatialBlend = 1.0f;
	[SerializeField]
	private float m_dopplerLevel = 0.0f;
	
	/// <summary>
	/// Instances this component started through the manager; StopSFX and StopAllSFX act on these
	/// only. Entries leave through the kSoundStopped signal or the polling in Update.
	/// </summary>
	private List<ActiveSoundEntry> m_mySounds = new List<ActiveSoundEntry>();
	/// <summary>
	/// Keyed by sound id, or by the resolved maximum id for random-range calls. The Cycle2 and
	/// Repeating methods share it, so using both on one id shares one counter.
	/// </summary>
	private Dictionary<string, AudioRepeatEntry> m_audioRepeatMap = new Dictionary<string, AudioRepeatEntry>();
	/// <summary>
	/// One random sequence per resolved maximum id, kept for the component's lifetime.
	/// </summary>
	private Dictionary<string, TALDEVANRandomSequence> m_audioSeqMap = new Dictionary<string, TALDEVANRandomSequence>();
	private Dictionary<string, AudioCooldown> m_audioCooldownMap = new Dictionary<string, AudioCooldown>();
	/// <summary>
	/// Set only by the kDisable3DSFX signal and never cleared for good; PlaySFX lowers it just for
	/// the length of its own call.
	/// </summary>
	private bool m_3dSFXDisabled = false;
	
	
	public string StopMatchingOnStart
	{
		get { return m_stopMatchingOnStart; }
		set { m_stopMatchingOnStart = value; }
	}

	public bool StopSoundsOnDestroy
	{
		get { return m_stopSoundsOnDestroy; }
		set { m_stopSoundsOnDestroy = value; }
	}
	
	public List<SoundEntry> StartSounds
	{
		get { return m_startSounds; }
		set { m_startSounds = value; }
	}
	
	public List<SoundEntry> DestroySounds
	{
		get { return m_destroySounds; }
		set { m_destroySounds = value; }
	}
	
	public float MinSceneDist
	{
		get { return m_minSceneDist; }
		set { m_minSceneDist = value; }
	}
	
	public float MaxSceneDist
	{
		get { return m_maxSceneDist; }
		set { m_maxSceneDist = value; }
	}
	
	public float MinGameBoardDist
	{
		get { return m_minGameBoardDist; }
		set { m_minGameBoardDist = value; }
	}
	
	public float MaxGameBoardDist
	{
		get { return m_maxGameBoardDist; }
		set { m_maxGameBoardDist = value; }
	}
	
	public float SpatialBlend
	{
		get { return m_spatialBlend; }
		set { m_spatialBlend = value; }
	}
	
	public float DopplerLevel
	{
		get { return m_dopplerLevel; }
		set { m_dopplerLevel = value; }
	}
	

	void Start()
	{
		// OnDestroy removes these same three subscriptions with the same signal names and
		// handlers.
		FenroRiaSignalManager.Instance.SubscribeToSignal<string, int>("kSoundStopped", OnStopSFX);
		FenroRiaSignalManager.Instance.SubscribeToSignal("kSoundSceneReset", OnSoundSceneReset);
		FenroRiaSignalManager.Instance.SubscribeToSignal("kDisable3DSFX", OnDisable3DSFX);
		
		// Matching sounds are stopped before the start sounds play, so this object's new start
		// sounds are not caught by the match.
		if(!string.IsNullOrEmpty(m_stopMatchingOnStart))
		{
			StopOtherSFXContaining(m_stopMatchingOnStart);
		}
		
		PlayStartSounds();
	}
	
	
	void OnDestroy()
	{		
		// Stopping first means the destroy sounds started below are not cut off by StopAllSFX.
		if(m_stopSoundsOnDestroy)
		{
			StopAllSFX();
		}
		
		// Only entries whose m_delay is exactly zero play here. A delayed destroy entry gets its
		// Timer set, but Update counts down only m_startSounds.
		for(int i = 0; i < m_destroySounds.Count; ++i)
		{
			SoundEntry snd = m_destroySounds[i];
			snd.Timer = snd.m_delay;
			if(snd.m_delay == 0)
			{
				if(snd.m_playOneTime)
				{
					if(snd.m_isRandomVariant)
					{
						if(snd.m_is3d)
						{
							PlayOneTimeRandomRangeSFX3D(snd.m_soundId);
						}
						else
						{
							PlayOneTimeRandomRangeSFX(snd.m_soundId);
						}
					}
					else
					{
						if(snd.m_is3d)
						{
							PlayOneTimeSFX3D(snd.m_soundId);
						}
						else
						{
							PlayOneTimeSFX(snd.m_soundId);
						}
					}
				}
				else
				{
					if(snd.m_isRandomVariant)
					{
						if(snd.m_is3d)
						{
							PlayRandomRangeSFX3D(snd.m_soundId);
						}
						else
						{
							PlayRandomRangeSFX(snd.m_soundId);
						}
					}
					else
					{
						if(snd.m_is3d)
						{
							PlaySFX3D(snd.m_soundId);
						}
						else
						{
							PlaySFX(snd.m_soundId);
						}
					}
				}
			}
		}
		
		FenroRiaSignalManager.Instance.UnsubscribeToSignal<string, int>("kSoundStopped", OnStopSFX);
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kSoundSceneReset", OnSoundSceneReset);
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kDisable3DSFX", OnDisable3DSFX);
	}
	
	
	/// <summary>
	/// Plays each zero-delay entry now and arms the others: Timer takes m_delay, and Update plays
	/// the entry once when it reaches zero. A negative m_delay gives a negative Timer, so that
	/// entry plays neither here nor in Update. OnSoundSceneReset calls this again, which re-arms
	/// every delay.
	/// </summary>
	void PlayStartSounds()
	{
		for(int i = 0; i < m_startSounds.Count; ++i)
		{
			SoundEntry snd = m_startSounds[i];
			snd.Timer = snd.m_delay;
			if(snd.m_delay == 0)
			{
				if(snd.m_playOneTime)
				{
					if(snd.m_isRandomVariant)
					{
						if(snd.m_is3d)
						{
							PlayOneTimeRandomRangeSFX3D(snd.m_soundId);
						}
						else
						{
							PlayOneTimeRandomRangeSFX(snd.m_soundId);
						}
					}
					else
					{
						if(snd.m_is3d)
						{
							PlayOneTimeSFX3D(snd.m_soundId);
						}
						else
						{
							PlayOneTimeSFX(snd.m_soundId);
						}
					}
				}
				else
				{
					if(snd.m_isRandomVariant)
					{
						if(snd.m_is3d)
						{
							PlayRandomRangeSFX3D(snd.m_soundId);
						}
						else
						{
							PlayRandomRangeSFX(snd.m_soundId);
						}
					}
					else
					{
						if(snd.m_is3d)
						{
							PlaySFX3D(snd.m_soundId);
						}
						else
						{
							PlaySFX(snd.m_soundId);
						}
					}
				}
			}
		}
	}


	void Update()
	{
		for(int i = 0; i < m_startSounds.Count; ++i)
		{
			SoundEntry snd = m_startSounds[i];
			// Timer counts down only while it is positive and stays at or below zero after firing,
			// so each arming plays the entry once. For example, a 1.5 s delay fires on the first
			// frame where the running total of deltaTime reaches 1.5.
			if(snd.Timer > 0)
			{
				snd.Timer -= Time.deltaTime;
				if(snd.Timer <= 0)
				{
					if(snd.m_playOneTime)
					{
						if(snd.m_isRandomVariant)
						{
							if(snd.m_is3d)
							{
								PlayOneTimeRandomRangeSFX3D(snd.m_soundId);
							}
							else
							{
								PlayOneTimeRandomRangeSFX(snd.m_soundId);
							}
						}
						else
						{
							if(snd.m_is3d)
							{
								PlayOneTimeSFX3D(snd.m_soundId);
							}
							else
							{
								PlayOneTimeSFX(snd.m_soundId);
							}
						}
					}
					else
					{
						if(snd.m_isRandomVariant)
						{
							if(snd.m_is3d)
							{
								PlayRandomRangeSFX3D(snd.m_soundId);
							}
							else
							{
								PlayRandomRangeSFX(snd.m_soundId);
							}
						}
						else
						{
							if(snd.m_is3d)
							{
								PlaySFX3D(snd.m_soundId);
							}
							else
							{
								PlaySFX(snd.m_soundId);
							}
						}
					}
				}
			}
		}
		
		// Walking backwards keeps the remaining indices valid while entries are removed.
		for(int i = m_mySounds.Count - 1; i >= 0; --i)
		{
			if(!SVSoundManager.instance.IAM3_IsSoundIdAndSlotPlaying(m_mySounds[i].m_soundId, m_mySounds[i].m_slot))
			{
				m_mySounds.RemoveAt(i);
			}
		}
			
		// The values are reference objects and no keys are added or removed, so changing their
		// fields during enumeration leaves the dictionary enumerator valid.
		Dictionary<string, AudioRepeatEntry>.Enumerator repeatEnum = m_audioRepeatMap.GetEnumerator();
		while(repeatEnum.MoveNext())
		{
			// The reset countdown only advances while the last recorded slot for this id, or for the
			// variant a random-range entry last played, is not playing. Once it reaches zero,
			// m_repeatCount is restored to m_initRepeatCount, and the timer stays at or below zero
			// until the next play sets it again.
			if(!SVSoundManager.instance.IAM3_IsSoundIdAndSlotPlaying(repeatEnum.Current.Value.m_soundId ?? repeatEnum.Current.Key, repeatEnum.Current.Value.m_slot))
			{
				if(repeatEnum.Current.Value.m_resetTimer > 0)
				{
					repeatEnum.Current.Value.m_resetTimer -= Time.deltaTime;
					if(repeatEnum.Current.Value.m_resetTimer <= 0)
					{
						repeatEnum.Current.Value.m_repeatCount = repeatEnum.Current.Value.m_initRepeatCount;
					}
				}
			}
		}
		
		Dictionary<string, AudioCooldown>.Enumerator cooldownEnum = m_audioCooldownMap.GetEnumerator();
		while(cooldownEnum.MoveNext())
		{
			// A timer can end slightly below zero. Cooldown checks only need it at or below zero.
			if(cooldownEnum.Current.Value.m_timer > 0.0f)
			{
				cooldownEnum.Current.Value.m_timer -= Time.deltaTime;
			}
		}
		
		//clean up finished audio sources
		AudioSource[] srcs = this.GetComponents<AudioSource>();
		// Every AudioSource on this GameObject that is not playing is passed to Exterminate,
		// whether or not PlayWithAudioSource added it.
		for(int i = srcs.Length - 1; i >= 0; --i)
		{
			if(!srcs[i].isPlaying)
			{
				TALDEVANGameObject.Exterminate(srcs[i], 0.0f);
			}
		}
	}
	
	
	private void OnDisable3DSFX()
	{
		m_3dSFXDisabled = true;
	}
	
	/// <summary>
	/// Stops this component's tracked sounds and refills every play budget, then replays the start
	/// sounds. Reset timers, cooldowns and random sequences are left as they are.
	/// </summary>
	private void OnSoundSceneReset()
	{
		StopAllSFX();
		
		Dictionary<string, AudioRepeatEntry>.Enumerator repeatEnum = m_audioRepeatMap.GetEnumerator();
		while(repeatEnum.MoveNext())
		{
			repeatEnum.Current.Value.m_repeatCount = repeatEnum.Current.Value.m_initRepeatCount;
		}
		PlayStartSounds();
	}
	
	
	/// <summary>
	/// Resolves an id with a numeric suffix to the highest variant that exists. It counts down from
	/// the suffix and keeps the suffix's digit width. For example, "door_05" gives maxStr "05" and
	/// numLen 2, then tries "door_05", "door_04" and so on down to "door_01", returning the first
	/// one for which IAM3_GetSoundData is not null. With no underscore, a non-numeric suffix or no
	/// existing variant, it returns an empty string.
	/// </summary>
	private string GetAvailableMaxSoundId(string maxSoundId)
	{
		int lastInd = maxSoundId.LastIndexOf("_");
		if(lastInd != -1)
		{
			int maxVal = 1;
			string maxStr = maxSoundId.Substring(lastInd + 1);
			int numLen = maxStr.Length;
			if(int.TryParse(maxStr, out maxVal))
			{	
				for(int i = maxVal; i >= 1; --i)
				{	
					string variantId = maxSoundId.Substring(0, maxSoundId.Length - numLen) + i.ToString("D" + numLen);
					if (SVSoundManager.instance.IAM3_GetSoundData(variantId) != null)
					{
						return variantId;
					}
				}
			}
		}
			
		return string.Empty;
	}
	
	
	/// <summary>
	/// Handler for the kSoundStopped signal. It drops every tracked entry matching both id and
	/// slot; entries for other slots of the same id stay.
	/// </summary>
	public void OnStopSFX(string soundId, int slot)
	{
		if(m_mySounds.Count > 0)
		{
			for(int i = m_mySounds.Count - 1; i >= 0; --i)
			{
				if(m_mySounds[i].m_soundId == soundId && 
					m_mySounds[i].m_slot == slot)
				{
					m_mySounds.RemoveAt(i);
				}
			}
		}
	}
	
	/// <summary>
	/// kDisable3DSFX holds back 3D sounds alone, so a 2D sound still plays through the manager.
	/// </summary>
	public ActiveSoundEntry PlaySFX(string soundId)
	{
		// The saved flag is restored after the call, so a received kDisable3DSFX still applies to
		// later 3D calls.
		bool disabled3D = m_3dSFXDisabled;
		m_3dSFXDisabled = false;
		ActiveSoundEntry ase = PlaySFX3D(soundId);
		m_3dSFXDisabled = disabled3D;
		return ase;
	}
	
	/// <summary>
	/// When there is no sound manager, or for a 3D sound after kDisable3DSFX has been received,
	/// playback falls through to PlayWithAudioSource. In that case nothing is tracked and null is
	/// returned.
	/// </summary>
	public ActiveSoundEntry PlaySFX3D(string soundId)
	{
		// When the manager is present but returns slot -1, nothing is tracked, no AudioSource
		// fallback runs, and null is returned.
		if(SVSoundManager.instance != null && !m_3dSFXDisabled)
		{
			int playingSlot = SVSoundManager.instance.PlaySoundEvent(soundId, GameSounds.bDebugSounds, this);
			if(playingSlot != -1)
			{
				ActiveSoundEntry ase = new ActiveSoundEntry();
				ase.m_soundId = soundId;
				ase.m_slot = playingSlot;
				m_mySounds.Add(ase);
				return ase;
			}
		}
		else
		{
			PlayWithAudioSource(soundId);
		}
		return null;
	}
	
	/// <summary>
	/// The _SC methods adapt spline commands: AuxStrValue carries the sound id, and for the
	/// Repeating variants iValue carries the repeat count.
	/// </summary>
	public ActiveSoundEntry PlaySFX_SC(TALDEVANSplineCmd cmd)
	{
		return PlaySFX(cmd.AuxStrValue);
	}
	
	public ActiveSoundEntry PlaySFX3D_SC(TALDEVANSplineCmd cmd)
	{
		return PlaySFX3D(cmd.AuxStrValue);
	}
	
	
	/// <summary>
	/// The cooldown argument is read only when the id's entry is created. For example,
	/// PlaySFX_Cooldown5 followed later by PlaySFX_Cooldown60 on the same id keeps a 5 second
	/// interval. The timer restarts before PlaySFX runs, so it restarts even when that call returns
	/// null.
	/// </summary>
	public ActiveSoundEntry PlaySFX_Cooldown(string soundId, float cooldown)
	{
		AudioCooldown cd = null;
		if(m_audioCooldownMap.Count > 0 && m_audioCooldownMap.ContainsKey(soundId))
		{
			cd = m_audioCooldownMap[soundId];
		}
		else
		{
			cd = new AudioCooldown();
			cd.m_interval = cooldown;
			cd.m_timer = 0.0f;
			// A new entry starts with its timer at zero, so the first call for an id always gets
			// through.
			m_audioCooldownMap[soundId] = cd;
		}
		
		if(cd != null && cd.m_timer <= 0)
		{
			cd.m_timer = cd.m_interval;
			return PlaySFX(soundId);
		}
		return null;
	}
	
	public ActiveSoundEntry PlaySFX_Cooldown5(string soundId)
	{
		return PlaySFX_Cooldown(soundId, 5.0f);
	}
	
	public ActiveSoundEntry PlaySFX_Cooldown10(string soundId)
	{
		return PlaySFX_Cooldown(soundId, 10.0f);
	}
	
	public ActiveSoundEntry PlaySFX_Cooldown15(string soundId)
	{
		return PlaySFX_Cooldown(soundId, 15.0f);
	}
	
	public ActiveSoundEntry PlaySFX_Cooldown30(string soundId)
	{
		return PlaySFX_Cooldown(soundId, 30.0f);
	}
	
	public ActiveSoundEntry PlaySFX_Cooldown60(string soundId)
	{
		return PlaySFX_Cooldown(soundId, 60.0f);
	}
	
	/// <summary>
	/// The variant is picked before the cooldown check, so the random sequence advances even when
	/// the play is blocked. Each variant id keeps its own cooldown entry.
	/// </summary>
	public ActiveSoundEntry PlayRandomRangeSFX_Cooldown60(string requestedMaxSoundId)
	{
		string randomSound = GetRandomRangeSoundId(requestedMaxSoundId);
		if(!string.IsNullOrEmpty(randomSound))
		{
			return PlaySFX_Cooldown(randomSound, 60.0f);
		}
		return null;
	}
	
	public ActiveSoundEntry PlaySFX_Cooldown5_SC(TALDEVANSplineCmd cmd)
	{
		return PlaySFX_Cooldown(cmd.AuxStrValue, 5.0f);
	}
	
	public ActiveSoundEntry PlaySFX_Cooldown10_SC(TALDEVANSplineCmd cmd)
	{
		return PlaySFX_Cooldown(cmd.AuxStrValue, 10.0f);
	}
	
	public ActiveSoundEntry PlaySFX_Cooldown15_SC(TALDEVANSplineCmd cmd)
	{
		return PlaySFX_Cooldown(cmd.AuxStrValue, 15.0f);
	}
	
	public ActiveSoundEntry PlaySFX_Cooldown30_SC(TALDEVANSplineCmd cmd)
	{
		return PlaySFX_Cooldown(cmd.AuxStrValue, 30.0f);
	}
	
	public ActiveSoundEntry PlaySFX_Cooldown60_SC(TALDEVANSplineCmd cmd)
	{
		return PlaySFX_Cooldown(cmd.AuxStrValue, 60.0f);
	}
	
	/// <summary>
	/// Plays an id at most twice until the sound has been not playing for 30 seconds, after which
	/// Update refills the budget to two.
	/// </summary>
	public ActiveSoundEntry PlaySFX_Cycle2_Cooldown30(string soundId)
	{
		ActiveSoundEntry ase = null;
		if(m_audioRepeatMap.Count > 0 && m_audioRepeatMap.ContainsKey(soundId))
		{
			if(m_audioRepeatMap[soundId].m_repeatCount > 0 || m_audioRepeatMap[soundId].m_repeatCount == -1)
			{
				ase = PlaySFX(soundId);
				m_audioRepeatMap[soundId].m_resetTimer = 30.0f;
				m_audioRepeatMap[soundId].m_slot = ase != null ? ase.m_slot : -1;
			}
			// A counter of -1 plays without limit and stays -1; 0 blocks further plays; a positive
			// count is decremented after each play. With the defaults set below, the first
			// call plays and leaves 1, the second plays and leaves 0, and later calls are silent
			// until Update restores the count to 2.
			m_audioRepeatMap[soundId].m_repeatCount = m_audioRepeatMap[soundId].m_repeatCount <= 0 ? m_audioRepeatMap[soundId].m_repeatCount : --m_audioRepeatMap[soundId].m_repeatCount;
		}
		else
		{
			// The first call for an id always plays and sets up the entry as though one of its two
			// plays has been used.
			ase = PlaySFX(soundId);
			m_audioRepeatMap[soundId] = new AudioRepeatEntry();
			m_audioRepeatMap[soundId].m_slot = ase != null ? ase.m_slot : -1;
			m_audioRepeatMap[soundId].m_resetTimer = 30.0f;
			m_audioRepeatMap[soundId].m_initRepeatCount = 2;
			m_audioRepeatMap[soundId].m_repeatCount = 1;
		}
		return ase;
	}
	
	public ActiveSoundEntry PlaySFX_Cycle2_Cooldown30_SC(TALDEVANSplineCmd cmd)
	{
		return PlaySFX_Cycle2_Cooldown30(cmd.AuxStrValue);
	}
	
	public ActiveSoundEntry PlayRandomRangeSFX_Cycle2_Cooldown30(string requestedMaxSoundId)
	{
		string randomSound = GetRandomRangeSoundId(requestedMaxSoundId);
		if(!string.IsNullOrEmpty(randomSound))
		{
			return PlaySFX_Cycle2_Cooldown30(randomSound);
		}
		return null;
	}
	
	public ActiveSoundEntry PlayRandomRangeSFX_Cycle2_Cooldown30_SC(TALDEVANSplineCmd cmd)
	{
		return PlayRandomRangeSFX_Cycle2_Cooldown30(cmd.AuxStrValue);
	}
	
	/// <summary>
	/// Skips the play when the sound manager reports the id as already playing, and returns null in
	/// that case.
	/// </summary>
	public ActiveSoundEntry PlayUniqueSFX(string soundId)
	{
		if(!SVSoundManager.instance.IAM3_IsSoundIdPlaying(soundId))
		{
			return PlaySFX(soundId);
		}
		return null;
	}
	
	public ActiveSoundEntry PlayUniqueSFX3D(string soundId)
	{
		if(!SVSoundManager.instance.IAM3_IsSoundIdPlaying(soundId))
		{
			return PlaySFX3D(soundId);
		}
		return null;
	}
	
	public ActiveSoundEntry PlayUniqueSFX_SC(TALDEVANSplineCmd cmd)
	{
		return PlayUniqueSFX(cmd.AuxStrValue);
	}
	
	public ActiveSoundEntry PlayUniqueSFX3D_SC(TALDEVANSplineCmd cmd)
	{
		return PlayUniqueSFX3D(cmd.AuxStrValue);
	}
	
	/// <summary>
	/// Picks a variant from 1 up to the resolved maximum using one TALDEVANRandomSequence per maximum
	/// id. The sequence is cached in m_audioSeqMap, so repeated calls draw from the same sequence.
	/// It returns an empty string when no variant can be resolved.
	/// </summary>
	public string GetRandomRangeSoundId(string requestedMaxSoundId)
	{
		// When the id resolves to an empty string, LastIndexOf returns -1 and the method falls
		// through to its empty result.
		string maxSoundId = this.GetAvailableMaxSoundId(requestedMaxSoundId);
		int lastInd = maxSoundId.LastIndexOf("_");
		if(lastInd != -1)
		{
			int maxVal = 1;
			string maxStr = maxSoundId.Substring(lastInd + 1);
			int numLen = maxStr.Length;
			if(int.TryParse(maxStr, out maxVal))
			{
				TALDEVANRandomSequence seq = null;
				if(m_audioSeqMap.Count > 0 && m_audioSeqMap.ContainsKey(maxSoundId))
				{
					seq = m_audioSeqMap[maxSoundId];
				}
				else
				{
					seq = new TALDEVANRandomSequence(1, maxVal);
					m_audioSeqMap[maxSoundId] = seq;
				}
				
				int randVar = seq.GetNext();
				// The drawn number is padded back to the suffix width. For example, drawing 3 for
				// "door_05" gives "door_03".
				return maxSoundId.Substring(0, maxSoundId.Length - numLen) + randVar.ToString("D" + numLen);
			}
		}
		
		return string.Empty;
	}
	
	public ActiveSoundEntry PlayRandomRangeSFX(string requestedMaxSoundId)
	{
		string randSoundId = GetRandomRangeSoundId(requestedMaxSoundId);
		if(!string.IsNullOrEmpty(randSoundId))
		{
			return PlaySFX(randSoundId);
		}
		return null;
	}
	
	public ActiveSoundEntry PlayRandomRangeSFX3D(string requestedMaxSoundId)
	{
		string randSoundId = GetRandomRangeSoundId(requestedMaxSoundId);
		if(!string.IsNullOrEmpty(randSoundId))
		{
			return PlaySFX3D(randSoundId);
		}
		return null;
	}
	
	public ActiveSoundEntry PlayRandomRangeSFX_SC(TALDEVANSplineCmd cmd)
	{
		return PlayRandomRangeSFX(cmd.AuxStrValue);
	}
	
	public ActiveSoundEntry PlayRandomRangeSFX3D_SC(TALDEVANSplineCmd cmd)
	{
		return PlayRandomRangeSFX3D(cmd.AuxStrValue);
	}
	
	/// <summary>
	/// Works like GetRandomRangeSoundId, except that it returns an empty string when the manager
	/// reports any variant from 1 to the maximum as playing. The sequence is created and cached
	/// before that check, but GetNext is called only when no variant is playing.
	/// </summary>
	public string GetUniqueRandomRangeSoundId(string requestedMaxSoundId)
	{
		string maxSoundId = this.GetAvailableMaxSoundId(requestedMaxSoundId);
		int lastInd = maxSoundId.LastIndexOf("_");
		if(lastInd != -1)
		{
			int maxVal = 1;
			string maxStr = maxSoundId.Substring(lastInd + 1);
			int numLen = maxStr.Length;
			if(int.TryParse(maxStr, out maxVal))
			{
				TALDEVANRandomSequence seq = null;
				if(m_audioSeqMap.Count > 0 && m_audioSeqMap.ContainsKey(maxSoundId))
				{
					seq = m_audioSeqMap[maxSoundId];
				}
				else
				{
					seq = new TALDEVANRandomSequence(1, maxVal);
					m_audioSeqMap[maxSoundId] = seq;
				}
				
				for(int i = 1; i <= maxVal; ++i)
				{
					string variantId = maxSoundId.Substring(0, maxSoundId.Length - numLen) + i.ToString("D" + numLen);
					if(SVSoundManager.instance.IAM3_IsSoundIdPlaying(variantId))
					{
						return string.Empty;
					}
				}
				
				int randVar = seq.GetNext();
				return maxSoundId.Substring(0, maxSoundId.Length - numLen) + randVar.ToString("D" + numLen);
			}
		}
		
		return string.Empty;
	}
	
	public ActiveSoundEntry PlayUniqueRandomRangeSFX(string requestedMaxSoundId)
	{
		string randSoundId = GetUniqueRandomRangeSoundId(requestedMaxSoundId);
		if(!string.IsNullOrEmpty(randSoundId))
		{
			return PlaySFX(randSoundId);
		}
		return null;
	}
	
	public ActiveSoundEntry PlayUniqueRandomRangeSFX3D(string requestedMaxSoundId)
	{
		string randSoundId = GetUniqueRandomRangeSoundId(requestedMaxSoundId);
		if(!string.IsNullOrEmpty(randSoundId))
		{
			return PlaySFX3D(randSoundId);
		}
		return null;
	}
	
	public void PlayUniqueRandomRangeSFX_SC(TALDEVANSplineCmd cmd)
	{
		PlayUniqueRandomRangeSFX(cmd.AuxStrValue);
	}
	
	public ActiveSoundEntry PlayUniqueRandomRangeSFX3D_SC(TALDEVANSplineCmd cmd)
	{
		return PlayUniqueRandomRangeSFX3D(cmd.AuxStrValue);
	}
	
	/// <summary>
	/// A one-time sound plays once, then stays silent until it has been not playing for
	/// kAudioRepeatResetTime seconds and Update refills its budget to one.
	/// </summary>
	public ActiveSoundEntry PlayOneTimeSFX(string soundId)
	{
		return PlayRepeatingSFX(soundId, 1);
	}
	
	public ActiveSoundEntry PlayOneTimeSFX3D(string soundId)
	{
		return PlayRepeatingSFX3D(soundId, 1);
	}
	
	public ActiveSoundEntry PlayOneTimeSFX_SC(TALDEVANSplineCmd cmd)
	{
		return PlayRepeatingSFX(cmd.AuxStrValue, 1);
	}
	
	public ActiveSoundEntry PlayOneTimeSFX3D_SC(TALDEVANSplineCmd cmd)
	{
		return PlayRepeatingSFX3D(cmd.AuxStrValue, 1);
	}
	
	public ActiveSoundEntry PlayOneTimeRandomRangeSFX(string maxSoundId)
	{
		return PlayRepeatingRandomRangeSFX(maxSoundId, 1);
	}
	
	public ActiveSoundEntry PlayOneTimeRandomRangeSFX3D(string maxSoundId)
	{
		return PlayRepeatingRandomRangeSFX3D(maxSoundId, 1);
	}
	
	public ActiveSoundEntry PlayOneTimeRandomRangeSFX_SC(TALDEVANSplineCmd cmd)
	{
		return PlayRepeatingRandomRangeSFX(cmd.AuxStrValue, 1);
	}
	
	public ActiveSoundEntry PlayOneTimeRandomRangeSFX3D_SC(TALDEVANSplineCmd cmd)
	{
		return PlayRepeatingRandomRangeSFX3D(cmd.AuxStrValue, 1);
	}
	
	/// <summary>
	/// repeatCount is read only on the first call for an id; after that the stored entry decides.
	/// For example, with 3 the first call plays and leaves 2, the next two calls play and leave 1
	/// and then 0, and the fourth is silent until the budget refills to 3. A first call with 0
	/// records 0 and plays nothing, and a refill restores only 0. With -1 every call plays.
	/// </summary>
	public ActiveSoundEntry PlayRepeatingSFX(string soundId, int repeatCount)
	{
		ActiveSoundEntry ase = null;
		if(m_audioRepeatMap.Count > 0 && m_audioRepeatMap.ContainsKey(soundId))
		{
			if(m_audioRepeatMap[soundId].m_repeatCount > 0 || m_audioRepeatMap[soundId].m_repeatCount == -1)
			{
				ase = PlaySFX(soundId);
				m_audioRepeatMap[soundId].m_slot = ase != null ? ase.m_slot : -1;
				m_audioRepeatMap[soundId].m_resetTimer = kAudioRepeatResetTime;
			}
			m_audioRepeatMap[soundId].m_repeatCount = m_audioRepeatMap[soundId].m_repeatCount <= 0 ? m_audioRepeatMap[soundId].m_repeatCount : --m_audioRepeatMap[soundId].m_repeatCount;
		}
		else
		{
			if(repeatCount > 0 || repeatCount == -1)
			{
				ase = PlaySFX(soundId);
			}
			m_audioRepeatMap[soundId] = new AudioRepeatEntry();
			m_audioRepeatMap[soundId].m_slot = ase != null ? ase.m_slot : -1;
			m_audioRepeatMap[soundId].m_resetTimer = kAudioRepeatResetTime;
			m_audioRepeatMap[soundId].m_initRepeatCount = repeatCount;
			m_audioRepeatMap[soundId].m_repeatCount = repeatCount <= 0 ? repeatCount : --repeatCount;
		}
		return ase;
	}
	
	public ActiveSoundEntry PlayRepeatingSFX3D(string soundId, int repeatCount)
	{
		ActiveSoundEntry ase = null;
		if(m_audioRepeatMap.Count > 0 && m_audioRepeatMap.ContainsKey(soundId))
		{
			if(m_audioRepeatMap[soundId].m_repeatCount > 0 || m_audioRepeatMap[soundId].m_repeatCount == -1)
			{
				// Only the first call for an id goes through PlaySFX3D; this branch and the rest
				// of the method match PlayRepeatingSFX.
				ase = PlaySFX(soundId);
				m_audioRepeatMap[soundId].m_slot = ase != null ? ase.m_slot : -1;
				m_audioRepeatMap[soundId].m_resetTimer = kAudioRepeatResetTime;
			}
			m_audioRepeatMap[soundId].m_repeatCount = m_audioRepeatMap[soundId].m_repeatCount <= 0 ? m_audioRepeatMap[soundId].m_repeatCount : --m_audioRepeatMap[soundId].m_repeatCount;
		}
		else
		{
			if(repeatCount > 0 || repeatCount == -1)
			{
				ase = PlaySFX3D(soundId);
			}
			m_audioRepeatMap[soundId] = new AudioRepeatEntry();
			m_audioRepeatMap[soundId].m_slot = ase != null ? ase.m_slot : -1;
			m_audioRepeatMap[soundId].m_resetTimer = kAudioRepeatResetTime;
			m_audioRepeatMap[soundId].m_initRepeatCount = repeatCount;
			m_audioRepeatMap[soundId].m_repeatCount = repeatCount <= 0 ? repeatCount : --repeatCount;
		}
		return ase;
	}
	
	public ActiveSoundEntry PlayRepeatingSFX_SC(TALDEVANSplineCmd cmd)
	{
		return PlayRepeatingSFX(cmd.AuxStrValue, cmd.iValue);
	}
	
	public ActiveSoundEntry PlayRepeatingSFX3D_SC(TALDEVANSplineCmd cmd)
	{
		return PlayRepeatingSFX3D(cmd.AuxStrValue, cmd.iValue);
	}
	
	/// <summary>
	/// The budget is keyed by the resolved maximum id, so all variants of one range share one
	/// count. m_soundId keeps the variant that played last, which lets Update check that exact
	/// sound's slot.
	/// </summary>
	public ActiveSoundEntry PlayRepeatingRandomRangeSFX(string requestedMaxSoundId, int repeatCount)
	{
		ActiveSoundEntry ase = null;
		// An empty resolution becomes the key "", and PlayRandomRangeSFX then finds no variant and
		// returns null.
		string maxSoundId = this.GetAvailableMaxSoundId(requestedMaxSoundId);
		if(m_audioRepeatMap.Count > 0 && m_audioRepeatMap.ContainsKey(maxSoundId))
		{
			if(m_audioRepeatMap[maxSoundId].m_repeatCount > 0 || m_audioRepeatMap[maxSoundId].m_repeatCount == -1)
			{
				ase = PlayRandomRangeSFX(maxSoundId);
				m_audioRepeatMap[maxSoundId].m_slot = ase != null ? ase.m_slot : -1;
				m_audioRepeatMap[maxSoundId].m_soundId = ase != null ? ase.m_soundId : null;
				m_audioRepeatMap[maxSoundId].m_resetTimer = kAudioRepeatResetTime;
			}
			m_audioRepeatMap[maxSoundId].m_repeatCount = m_audioRepeatMap[maxSoundId].m_repeatCount <= 0 ? m_audioRepeatMap[maxSoundId].m_repeatCount : --m_audioRepeatMap[maxSoundId].m_repeatCount;
		}
		else
		{
			if(repeatCount > 0 || repeatCount == -1)
			{
				ase = PlayRandomRangeSFX(maxSoundId);
			}
			m_audioRepeatMap[maxSoundId] = new AudioRepeatEntry();
			m_audioRepeatMap[maxSoundId].m_slot = ase != null ? ase.m_slot : -1;
			m_audioRepeatMap[maxSoundId].m_soundId = ase != null ? ase.m_soundId : null;
			m_audioRepeatMap[maxSoundId].m_resetTimer = kAudioRepeatResetTime;
			m_audioRepeatMap[maxSoundId].m_initRepeatCount = repeatCount;
			m_audioRepeatMap[maxSoundId].m_repeatCount = repeatCount <= 0 ? repeatCount : --repeatCount;
		}
		return ase;
	}
	
	public ActiveSoundEntry PlayRepeatingRandomRangeSFX3D(string requestedMaxSoundId, int repeatCount)
	{
		ActiveSoundEntry ase = null;
		string maxSoundId = this.GetAvailableMaxSoundId(requestedMaxSoundId);
		if(m_audioRepeatMap.Count > 0 && m_audioRepeatMap.ContainsKey(maxSoundId))
		{
			if(m_audioRepeatMap[maxSoundId].m_repeatCount > 0 || m_audioRepeatMap[maxSoundId].m_repeatCount == -1)
			{
				// This branch calls the non-3D PlayRandomRangeSFX, while the first-call branch
				// below calls PlayRandomRangeSFX3D.
				ase = PlayRandomRangeSFX(maxSoundId);
				m_audioRepeatMap[maxSoundId].m_slot = ase != null ? ase.m_slot : -1;
				m_audioRepeatMap[maxSoundId].m_soundId = ase != null ? ase.m_soundId : null;
				m_audioRepeatMap[maxSoundId].m_resetTimer = kAudioRepeatResetTime;
			}
			m_audioRepeatMap[maxSoundId].m_repeatCount = m_audioRepeatMap[maxSoundId].m_repeatCount <= 0 ? m_audioRepeatMap[maxSoundId].m_repeatCount : --m_audioRepeatMap[maxSoundId].m_repeatCount;
		}
		else
		{
			if(repeatCount > 0 || repeatCount == -1)
			{
				ase = PlayRandomRangeSFX3D(maxSoundId);
			}
			m_audioRepeatMap[maxSoundId] = new AudioRepeatEntry();
			m_audioRepeatMap[maxSoundId].m_slot = ase != null ? ase.m_slot : -1;
			m_audioRepeatMap[maxSoundId].m_soundId = ase != null ? ase.m_soundId : null;
			m_audioRepeatMap[maxSoundId].m_resetTimer = kAudioRepeatResetTime;
			m_audioRepeatMap[maxSoundId].m_initRepeatCount = repeatCount;
			m_audioRepeatMap[maxSoundId].m_repeatCount = repeatCount <= 0 ? repeatCount : --repeatCount;
		}
		return ase;
	}
	
	public ActiveSoundEntry PlayRepeatingRandomRangeSFX_SC(TALDEVANSplineCmd cmd)
	{
		return PlayRepeatingRandomRangeSFX(cmd.AuxStrValue, cmd.iValue);
	}
	
	public ActiveSoundEntry PlayRepeatingRandomRangeSFX3D_SC(TALDEVANSplineCmd cmd)
	{
		return PlayRepeatingRandomRangeSFX3D(cmd.AuxStrValue, cmd.iValue);
	}
	
	/// <summary>
	/// Animation event handler. It acts only when the loaded vignette name equals the literal
	/// shown. stringParameter is the sound id and floatParameter the cooldown, and that cooldown
	/// takes effect only on the first call for that id.
	/// </summary>
	private void PlayTitleStinger(AnimationEvent animEvent)
	{
		if(MapRegionManager.Instance.LoadedVignetteName == "VIN_SCENE_TITLE_START")
		{
			PlaySFX_Cooldown(animEvent.stringParameter, animEvent.floatParameter);
		}
	}
	
	/// <summary>
	/// Stops every tracked instance with this id. The entries themselves are removed later by
	/// OnStopSFX or by the polling in Update.
	/// </summary>
	public void StopSFX(string soundId)
	{
		if(m_mySounds.Count > 0)
		{
			for(int i = m_mySounds.Count - 1; i >= 0; --i)
			{
				if(m_mySounds[i].m_soundId == soundId)
				{
					SVSoundManager.instance.StopSoundEvent(m_mySounds[i].m_soundId, m_mySounds[i].m_slot);
				}
			}
		}
	}
	
	public void StopSFX_SC(TALDEVANSplineCmd cmd)
	{
		StopSFX(cmd.AuxStrValue);
	}	
	
	/// <summary>
	/// Uses maxSoundId as given, without resolving it through GetAvailableMaxSoundId. For example,
	/// "door_03" stops tracked instances of "door_01" through "door_03".
	/// </summary>
	public void StopRandomRangeSFX(string maxSoundId)
	{
		if(m_mySounds.Count > 0)
		{
			int lastInd = maxSoundId.LastIndexOf("_");
			if(lastInd != -1)
			{
				int maxVal = 1;
				string maxStr = maxSoundId.Substring(lastInd + 1);
				int numLen = maxStr.Length;
				if(int.TryParse(maxStr, out maxVal))
				{
					TALDEVANRandomSequence seq = null;
					if(m_audioSeqMap.Count > 0 && m_audioSeqMap.ContainsKey(maxSoundId))
					{
						seq = m_audioSeqMap[maxSoundId];
					}
					else
					{
						seq = new TALDEVANRandomSequence(1, maxVal);
						m_audioSeqMap[maxSoundId] = seq;
					}
					for(int i = 1; i <= maxVal; ++i)
					{
						string variantId = maxSoundId.Substring(0, maxSoundId.Length - numLen) + i.ToString("D" + numLen);
						for(int j = m_mySounds.Count - 1; j >= 0; --j)
						{
							if(m_mySounds[j].m_soundId == variantId)
							{
								if(SVSoundManager.instance != null)
								{
									SVSoundManager.instance.StopSoundEvent(m_mySounds[j].m_soundId, m_mySounds[j].m_slot);
								}
							}
						}
					}
				}
			}
		}
	}
	
	public void StopRandomRangeSFX_SC(TALDEVANSplineCmd cmd)
	{
		StopRandomRangeSFX(cmd.AuxStrValue);
	}	
	
	public void StopAllSFX()
	{
		if(m_mySounds.Count > 0)
		{
			for(int i = m_mySounds.Count - 1; i >= 0; --i)
			{
				if(SVSoundManager.instance != null)
				{
					SVSoundManager.instance.StopSoundEvent(m_mySounds[i].m_soundId, m_mySounds[i].m_slot);
				}
			}
		}
	}
	
	/// <summary>
	/// Stops the manager's whole fx group, including sounds this component did not start.
	/// </summary>
	public void StopAllOtherSFX()
	{
		if(SVSoundManager.instance != null)
		{
			SVSoundManager.instance.StopAllSounds(ProtoSoundGroup.fx);
		}
	}
	
	public void StopOtherSFX(string soundId)
	{
		if(SVSoundManager.instance != null)
		{
			// Passes slot -1 along with the id, and checks nothing against m_mySounds.
			SVSoundManager.instance.StopSoundEvent(soundId, -1);
		}
	}
	
	public void StopOtherSFXContaining(string match)
	{
		if(SVSoundManager.instance != null)
		{
			// Matching is left to the manager and limited to the fx group; it is not restricted to
			// this component's sounds.
			SVSoundManager.instance.IAM3_StopAllSoundsContaining(match, ProtoSoundGroup.fx);
		}
	}
	
	public void PlayWithAudioSource(string soundId)
	{
		// The clip plays on an AudioSource added to this object, with this script's settings;
		// Update removes the source once it has finished.
		AudioClip clip = SVAssetManager.Load<AudioClip>(soundId, false);
		// If the clip cannot be loaded, nothing plays and the caller is not told.
		if(clip != null)
		{
			AudioSource source = gameObject.AddComponent<AudioSource>();
			source.clip = clip;
			SVSoundManager.ApplySettings(source, this);
			source.Play();
		}
	}
}
