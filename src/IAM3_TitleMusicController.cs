/*
 * Plays the title music on Start only in the title start vignette. It fades the music out on
 * kFadeMusicOut, and on kFadeMusicIn stops the title track and plays it again with a fade-in. Its
 * subscriptions last from Start to OnDestroy.
 */
using UnityEngine;

public class IAM3_TitleMusicController : MonoBehaviour
{
	[SerializeField]
	private string m_titleMusicId;

	[SerializeField]
	private float m_fadeOutTime = 0.5f;

	[SerializeField]
	private float m_fadeInTime = 0.5f;

	private void Start()
	{
		FenroRiaSignalManager.Instance.SubscribeToSignal("kFadeMusicOut", FadeMusicOut);
		FenroRiaSignalManager.Instance.SubscribeToSignal("kFadeMusicIn", FadeMusicIn);
		// Subscriptions are made in any vignette. Outside the title start vignette, kFadeMusicIn
		// is what first plays the title track.
		if (MapRegionManager.Instance.LoadedVignetteName == "VIN_SCENE_TITLE_START")
		{
			SVSoundManager.instance.PlayMusic(m_titleMusicId, m_fadeInTime, false);
		}
	}

	private void OnDestroy()
	{
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kFadeMusicOut", FadeMusicOut);
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kFadeMusicIn", FadeMusicIn);
	}

	private void FadeMusicOut()
	{
		SVSoundManager.instance.FadeMusic(m_fadeOutTime, false);
	}

	private void FadeMusicIn()
	{
		SVSoundManager.instance.StopSoundEvent(m_titleMusicId, -1);
		SVSoundManager.instance.PlayMusic(m_titleMusicId, m_fadeInTime, false);
	}
}
