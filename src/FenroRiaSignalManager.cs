/*
 * Game-wide registry of named signals. The first instance to wake becomes the static Instance and
 * registers the names declared below, each with the payload type it carries; later instances are
 * exterminated before registering anything. Other components reach it through Instance, subscribe
 * in Start, unsubscribe in OnDestroy, and emit or listen by these string names. For example, the
 * dodo spit-wad brain emits kFireSpitWad after kDecideIfSpitWadIsFired, and kMelonDropped fans out
 * to the melon and dodo drop brains. Unity runs Awake on the objects of a loaded scene before
 * their Start, so subscribers loaded with this manager find the signals already registered.
 */
using System.Collections.Generic;
using VelvaLia.Signals.Impl;
using VelvaLia.Util.Impl;
using UnityEngine;

public class FenroRiaSignalManager : TALDEVANSignalManager
{
	/// <summary>
	/// Each constant's value is the exact key passed to AddSignal in Awake. The components here
	/// subscribe and emit with literal strings, so changing a value means changing the registration
	/// and those literals together.
	/// </summary>
	public const string kTest = "kTest";

	public const string kTriggerAnimator = "kTriggerAnimator";

	/// <summary>
	/// The value starts with a capital K, unlike the constant's name. Registration uses the same
	/// capitalised string, so lookups must match it exactly.
	/// </summary>
	public const string kShovelBoostActivate = "KShovelBoostActivate";

	public const string kRowClearBoostActivate = "kRowClearBoostActivate";

	public const string kBoardExpActivateScrat = "kBoardExpActivateScrat";

	public const string kBoardExpScratStartPoundAcorn = "kBoardExpScratStartPoundAcorn";

	public const string kBoardExpScratPoundAcorn = "kBoardExpScratPoundAcorn";

	public const string kBoardExpExpandBoard = "kBoardExpExpandBoard";

	public const string kBuckBoostActivate = "kBuckBoostActivate";

	public const string kBuckBoostStartSwing = "kBuckBoostStartSwing";

	public const string kCrashEddieSwitchTrans = "kCrashEddieSwitchTrans";

	public const string kCrashEddieActivatePlump_Collect = "kCrashEddieActivatePlump_Collect";

	public const string kCrashEddieActivatePlump_Boost = "kCrashEddieActivatePlump_Boost";

	public const string kSidSnowballHit = "kSidSnowballHit";

	public const string kSidSnowballStart = "kSidSnowballStart";

	public const string kTriggerSidCower = "kTriggerSidCower";

	public const string kTriggerSidCowerImmediate = "kTriggerSidCowerImmediate";

	public const string kSidCowerComplete = "kSidCowerComplete";

	public const string kSidReactComplete = "kSidReactComplete";

	/// <summary>
	/// Emitted by IAM3_Sid_BI_Brain and handled by IAM3_MaelCret_BI_Brain, which plays its bite
	/// trigger.
	/// </summary>
	public const string kSidBreakingIceBitten = "kSidBreakingIceBitten";

	public const string kBoardExpandReceiveTarget = "kBoardExpandReceiveTarget";

	public const string kMannyReactSidOnFire = "kMannyReactSidOnFire";

	public const string kPiranhaDraggerActivate = "kPiranhaDraggerActivate";

	public const string kSlothSplitterActivate = "kSlothSplitterActivate";

	public const string kPiranhaDraggerFreezeEffect = "kPiranhaDraggerFreezeEffect";

	public const string kEllieBarrelActionActivate = "kEllieBarrelActionActivate";

	public const string kEllieBarrelActionComplete = "kEllieBarrelActionComplete";

	public const string kSidReactSad = "kSidReactSad";

	public const string kSidCoaxTRexBabies = "kSidCoaxTRexBabies";

	public const string kSidReactHappy = "kSidReactHappy";

	public const string kMamaReactSad = "kMamaReactSad";

	public const string kMamaCoaxTRexBabies = "kMamaCoaxTRexBabies";

	public const string kMamaReactHappy = "kMamaReactHappy";

	public const string kBabyTRexRunToMama = "kBabyTRexRunToMama";

	public const string kBabyTRexRunToSid = "kBabyTRexRunToSid";

	public const string kBabyTRexSplineReset = "kBabyTRexSplineReset";

	public const string kScratBombActivated = "kScratBombActivated";

	/// <summary>
	/// Emitted by IAM3_MelonDrop_Brain. It shows the melon object in IAM3_Dodo_Melon_Drop_Brain and
	/// sets the spline speed in IAM3_Dodo_Drop_Brain.
	/// </summary>
	public const string kMelonDropped = "kMelonDropped";

	public const string kSoundStopped = "kSoundStopped";

	public const string kSoundSceneReset = "kSoundSceneReset";

	public const string kDisable3DSFX = "kDisable3DSFX";

	public const string kTriggerCrashNEddieMapStinger = "kTriggerCrashNEddieMapStinger";

	public const string kTriggerCrashNEddieIntroStinger = "kTriggerCrashNEddieIntroStinger";

	public const string kOnWinDialog = "kOnWinDialog";

	public const string kOnBarnDoorOpen = "kOnBarnDoorOpen";

	public const string kOnBarnDoorClose = "kOnBarnDoorClose";

	/// <summary>
	/// Handled by IAM3_DodoSpitwadBrain, which on a passing roll emits kFireSpitWad.
	/// </summary>
	public const string kDecideIfSpitWadIsFired = "kDecideIfSpitWadIsFired";

	/// <summary>
	/// Emitted at most once per 10-second shared lockout. Each IAM3_DodoReactToSpitWad answers it
	/// with a delayed jump.
	/// </summary>
	public const string kFireSpitWad = "kFireSpitWad";

	public const string kStartSidSwim = "kStartSidSwim";

	public const string kTitleMannySing = "kTitleMannySing";

	public const string kTitleDiegoSing = "kTitleDiegoSing";

	public const string kTitleCrashSing = "kTitleCrashSing";

	public const string kTitleEllieSing = "kTitleEllieSing";

	public const string kTitleBuckSing = "kTitleBuckSing";

	public const string kTitleSidSing = "kTitleSidSing";

	/// <summary>
	/// These two are handled by IAM3_TitleMusicController: out fades the current music, in restarts
	/// the title track with a fade.
	/// </summary>
	public const string kFadeMusicOut = "kFadeMusicOut";

	public const string kFadeMusicIn = "kFadeMusicIn";

	/// <summary>
	/// Set only by the first Awake and not cleared anywhere in this class, so Instance keeps
	/// pointing at the first manager. It is null until that Awake runs.
	/// </summary>
	private static FenroRiaSignalManager s_instance;

	public static FenroRiaSignalManager Instance
	{
		get
		{
			return s_instance;
		}
	}

	private void Awake()
	{
		if (s_instance != null)
		{
			// A second manager removes itself and returns before registering, so the names are
			// only ever registered on the first one.
			TALDEVANGameObject.Exterminate(this, 0f);
			return;
		}
		s_instance = this;
		// A plain Signal carries no payload. The generic arguments below, such as Vector2, int,
		// GameObject or List<Vector2>, set the payload each name is paired with.
		AddSignal("kTest", new Signal());
		AddSignal("kTriggerAnimator", new Signal<string>());
		AddSignal("KShovelBoostActivate", new Signal<Vector2>());
		AddSignal("kRowClearBoostActivate", new Signal<Vector2>());
		AddSignal("kBoardExpActivateScrat", new Signal());
		AddSignal("kBoardExpScratStartPoundAcorn", new Signal());
		AddSignal("kBoardExpScratPoundAcorn", new Signal<int>());
		AddSignal("kBoardExpExpandBoard", new Signal());
		AddSignal("kBuckBoostActivate", new Signal());
		AddSignal("kBuckBoostStartSwing", new Signal());
		AddSignal("kCrashEddieSwitchTrans", new Signal<int>());
		AddSignal("kCrashEddieActivatePlump_Collect", new Signal());
		AddSignal("kCrashEddieActivatePlump_Boost", new Signal());
		AddSignal("kSidSnowballHit", new Signal());
		AddSignal("kSidSnowballStart", new Signal());
		AddSignal("kTriggerSidCower", new Signal());
		AddSignal("kTriggerSidCowerImmediate", new Signal());
		AddSignal("kSidCowerComplete", new Signal());
		AddSignal("kSidReactComplete", new Signal());
		AddSignal("kBoardExpandReceiveTarget", new Signal());
		AddSignal("kSidBreakingIceBitten", new Signal());
		AddSignal("kMannyReactSidOnFire", new Signal());
		AddSignal<List<Vector2>>("kPiranhaDraggerActivate", new Signal<List<Vector2>>());
		AddSignal<Vector2>("kSlothSplitterActivate", new Signal<Vector2>());
		AddSignal<Vector2>("kPiranhaDraggerFreezeEffect", new Signal<Vector2>());
		AddSignal<Vector2>("kEllieBarrelActionActivate", new Signal<Vector2>());
		AddSignal("kEllieBarrelActionComplete", new Signal());
		AddSignal("kSidReactSad", new Signal());
		AddSignal("kSidCoaxTRexBabies", new Signal());
		AddSignal("kSidReactHappy", new Signal());
		AddSignal("kMamaReactSad", new Signal());
		AddSignal("kMamaCoaxTRexBabies", new Signal());
		AddSignal("kMamaReactHappy", new Signal());
		AddSignal("kBabyTRexRunToMama", new Signal());
		AddSignal("kBabyTRexRunToSid", new Signal());
		AddSignal("kBabyTRexSplineReset", new Signal());
		AddSignal<GameObject>("kScratBombActivated", new Signal<GameObject>());
		AddSignal("kMelonDropped", new Signal());
		// kSoundStopped is the only signal registered with two payload values, a string and an
		// int.
		AddSignal<string, int>("kSoundStopped", new Signal<string, int>());
		AddSignal("kTriggerCrashNEddieMapStinger", new Signal());
		AddSignal("kTriggerCrashNEddieIntroStinger", new Signal());
		AddSignal("kOnWinDialog", new Signal());
		AddSignal("kOnBarnDoorOpen", new Signal());
		AddSignal("kOnBarnDoorClose", new Signal());
		AddSignal("kSoundSceneReset", new Signal());
		AddSignal("kDecideIfSpitWadIsFired", new Signal());
		AddSignal("kFireSpitWad", new Signal());
		AddSignal("kStartSidSwim", new Signal());
		AddSignal("kTitleMannySing", new Signal());
		AddSignal("kTitleDiegoSing", new Signal());
		AddSignal("kTitleCrashSing", new Signal());
		AddSignal("kTitleEllieSing", new Signal());
		AddSignal("kTitleBuckSing", new Signal());
		AddSignal("kTitleSidSing", new Signal());
		AddSignal("kFadeMusicOut", new Signal());
		AddSignal("kFadeMusicIn", new Signal());
		AddSignal("kDisable3DSFX", new Signal());
	}

	/// <summary>
	/// Registration is done in Awake rather than here, so that other components subscribing in
	/// their own Start find the signals present.
	/// </summary>
	private void Start()
	{
	}
}
