/*
 * Defines a Unity UI screen derived from GUIScreen that holds inspector-assigned references to
 * labels, hint panels, progress bars, skull icons, a coin counter, a fade image, perfect-shot
 * banners, shop views and a mission panel, plus private flags for tutorial and shop state. Every
 * method body is empty and the TutorHints coroutine ends on its first step, so the handlers and
 * button callbacks can be called in any order without changing these references or flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainScreen : GUIScreen
{
	private readonly string botSocket = "ParticleMid";
	private readonly string botDeathSocket = "death";
	private readonly string emmaSocket = "death";
	private readonly string BONUS_IMAGE = "bonus_level_hint";
	private readonly string BOSS_IMAGE = "boss_level_hint";
	private readonly string BOOSTERSHOP_IMAGE = "noads_hint";
	/// <summary>
	/// Being static, handlers attach to the type rather than to one screen, so a subscriber stays
	/// registered across screen instances until it removes itself.
	/// </summary>
	public static event Action OnBoosterShopClosed;

	/// <summary>
	/// SerializeField exposes these private fields to the Unity inspector, which fills them from
	/// scene or prefab data; Space only adds a visual gap there.
	/// </summary>
	[Space] [SerializeField] private Text levelText;
	[SerializeField] private RectTransform hintRoot;
	[SerializeField] private RectTransform hintShoot;
	[SerializeField] private RectTransform hintDodge;
	[SerializeField] private RectTransform bounceRoot;

	[Space] [SerializeField] private UIProgress playerProgress;
	[SerializeField] private UIProgress botProgress;
	[SerializeField] private RectTransform logoRoot;
	[SerializeField] private Image vsRoot;

	[Space] [SerializeField] private List<SkullsConfig> _skulls;
	[SerializeField] private RectTransform skullsRoot;

	[SerializeField] private RectTransform collectorsRoot;
	[SerializeField] private Text collectorCoins;

	[Space] [SerializeField] private Image fakeFade;
	[SerializeField] private float fadeTime;
	[SerializeField] private AnimationCurve fadeCurve;

	[Space] [SerializeField] private RectTransform btnsRoot;
	[SerializeField] private RectTransform optRoot;

	[Space] [SerializeField] private ProgressConfig worldProgress;
	[SerializeField] private RectTransform worldProgressRoot;

	[Space] [SerializeField] private RectTransform perfectRoot;
	[SerializeField] private List<Text> perfectFields;
	[SerializeField] private List<PerfectTexts> perfectTexts;
	[SerializeField] private float perfectShow;
	[SerializeField] private float perfectHide;
	[SerializeField] private float perfectHideDelay;

	[Space] [SerializeField] private RectTransform mainView;
	[SerializeField] private BoosterShopSlotRoot boostersShopView;
	[SerializeField] private DecorShopSlotRoot decorShopView;
	[SerializeField] private RectTransform boostersView;
	[SerializeField] private RectTransform newDecorNotice;
	[SerializeField] private ActiveGuns _activeGuns;

	[Space] [SerializeField] private TutorialHint _tutorHintLink;
	[Space] [SerializeField] private SayPromoPrefab _sayPromo;
	[Space] [SerializeField] private RectTransform missionRoot;

	private TutorialHint tutorHintInst;
	private string previousPerfect;
	private bool moneyRootDisplayed;
	private bool boosterShopOpened;
	private bool decorShopOpened;
	/// <summary>
	/// This is the only state flag with an initializer, so it starts true while the other bools
	/// start false.
	/// </summary>
	private bool isFirstMainScreen = true;
	private HintType currentHint;
	private bool dodgeHint;
	private Coroutine tutorHintCoroutine;

	/// <summary>
	/// This get-only auto-property has no initializer and the class has no constructor to set it,
	/// so it always reads false; IsNewTutorialEnabled below behaves the same way.
	/// </summary>
	private bool IsDodgeOn { get; }

	private bool IsNewTutorialEnabled { get; }

	/// <summary>
	/// This auto-property has its own hidden backing store, separate from the currentHint field, so
	/// writing one leaves the other unchanged.
	/// </summary>
	private HintType CurrentHint
	{
		get;
		set; }

	protected override void OnDisable()
	{
	}

	protected override void OnEnable()
	{
	}

	/// <summary>
	/// The optional parameters default to an animated show with no completion callback when callers
	/// pass nothing.
	/// </summary>
	public override void Show(bool immediately = false, Action action = null)
	{
	}

	public override void Hide(bool immediately = false, Action action = null)
	{
	}

	private void OnNewDecorAvailable(bool show)
	{
	}

	private void OnPlayerHpChanged()
	{
	}

	private void OnMoveStarted()
	{
	}

	private void OnPlayerSelectActiveGun(GunType type)
	{
	}

	private void OnNewGunAdded(BoosterType boosterType, int clipSize)
	{
	}

	private void OnBoosterTaken(BoosterType type, int count)
	{
	}

	private void OnDecorShopStateChanged(ShopState state)
	{
	}

	private void OnDisplayBoosterShop()
	{
	}

	public void HideDodgeHint()
	{
	}

	public void ShowDodgeHint()
	{
	}

	/// <summary>
	/// Because of the yield break, the iterator finishes on its first MoveNext, so a coroutine
	/// started from it ends in the same frame.
	/// </summary>
	private IEnumerator TutorHints()
	{
		yield break;
	}

	private void StopTutor()
	{
	}

	private void ShowHint()
	{
	}

	private void OnLevelStarted()
	{
	}

	private void UpdateColors()
	{
	}

	private void UpdateSkullsCount()
	{
	}

	private void OnBaseDamaged(float fillAmount)
	{
	}

	private void UpdatePlayerHP()
	{
	}

	private void OnCarDamaged(bool isBot, float fillAmount)
	{
	}

	/// <summary>
	/// Callers that omit onFinish get false.
	/// </summary>
	public void SetBotName(string nextName, bool onFinish = false)
	{
	}

	private void OnAddedCoins()
	{
	}

	private void UpdateWorldProgress()
	{
	}

	private void CheckNewTutor()
	{
	}

	private void ShowPreGameScreen(bool show)
	{
	}

	private void DisplayMissions()
	{
	}

	public void DisplayMoneyRoot()
	{
	}

	private void OnPerfect(PerfectType type)
	{
	}

	private void ShowPerfect(PerfectType type)
	{
	}

	public void OnOptionsClick()
	{
	}

	public void OnCarsBtnClick()
	{
	}

	public void OnMissionsBtnClick()
	{
	}

	public void OnBoosterShopClose()
	{
	}

	public void OnDecorShopClose()
	{
	}

	public void OnWeaponSlotClick(int index)
	{
	}
}
