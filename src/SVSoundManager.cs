using UnityEngine;

// Placeholder: issue 6 gives it its behaviour.
public class SVSoundManager : MonoBehaviour
{
    public static SVSoundManager instance { get; private set; }

    private void Awake()
    {
        instance = this;
    }
    public int PlaySoundEvent(string soundId, bool debug, IAM3_SoundScript script) { throw new System.NotImplementedException("issue 6"); }
    public bool IAM3_IsSoundIdAndSlotPlaying(string soundId, int slot) { throw new System.NotImplementedException("issue 6"); }
    public bool IAM3_IsSoundIdPlaying(string soundId) { throw new System.NotImplementedException("issue 6"); }
    public ProtoSound IAM3_GetSoundData(string soundId) { throw new System.NotImplementedException("issue 6"); }
    public void StopSoundEvent(string soundId, int slot) { throw new System.NotImplementedException("issue 6"); }
    public void StopAllSounds(ProtoSoundGroup group) { throw new System.NotImplementedException("issue 6"); }
    public void IAM3_StopAllSoundsContaining(string match, ProtoSoundGroup group) { throw new System.NotImplementedException("issue 6"); }
    public void PlayMusic(string soundId, float fadeInTime, bool loop) { throw new System.NotImplementedException("issue 6"); }
    public void FadeMusic(float fadeTime, bool fadeIn) { throw new System.NotImplementedException("issue 6"); }
}
