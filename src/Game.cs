/*
 * Sets up and drives the game from one MonoBehaviour that must share its GameObject with
 * GameDataManager and TurnBased. Awake publishes this object as Instance and exposes those two
 * components statically. It then initializes the data layer, then every serialized panel, and
 * reapplies the saved music setting. Start shows the loading panel, and EnterGame later loads or
 * creates the save, queues the startup events and switches to the main panel. SetGameState decides
 * which panels are visible, and UpdateEvent forwards each tick to the data manager before
 * refreshing the main panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both attributes make Unity add the components when missing, so the GetComponent calls in Awake
/// always find them.
/// </summary>
[RequireComponent(typeof (GameDataManager))]
[RequireComponent(typeof (TurnBased))]
public class Game : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; events and panels reach the serialized UI through it, so it is null until
    /// that Awake has run.
    /// </summary>
    public static Game Instance;

    [SerializeField] private LoadUI loadui;
    [SerializeField] private FuncUI funcUI;
    [SerializeField] private JiuHuiUI jiuhuiUI;
    [SerializeField] private PopBox popBox;
    [SerializeField] private LogTextUI logTextUI;
    [SerializeField] private ChengJiuUI chengjiuUI;
    [SerializeField] private SetUI setUI;
    [SerializeField] private TargetUI targetUI;
    [SerializeField] private InputUI inputUI;

    [SerializeField] private Text testText;

    [SerializeField] private SignInUI signinUI;
    [SerializeField] private RemoveadsUI removeadsui;
    [SerializeField] private ZiChanUI zichanUI;
    [SerializeField] private DuBoUI duboUI;
    [SerializeField] private BuyCellUI buyCellUI;
    [SerializeField] private OtherUI otherUI;
    [SerializeField] private GuaJiUI guajiUI;
    [SerializeField] private CaiPuUI caipuUI;
    [SerializeField] private NetWorkTime networktime;

    [SerializeField] private AudioSource bgmSource;

    /// <summary>
    /// Holds the last state passed to SetGameState; nothing else in this class writes it.
    /// </summary>
    private GameState gameState;

    /// <summary>
    /// Static and set in Awake, so every caller shares it and reading it before Awake yields null.
    /// </summary>
    public static GameDataManager GameDataManager { get; private set; }

    public static TurnBased TurnBased { get; private set; }

    public void UpdateTestText(string str)
    {
        testText.text = str;
    }

    public GameState GetGameState()
    {
        return gameState;
    }

    public MyPlatformType PlatformType { get; private set; }

    /// <summary>
    /// Order matters here: Instance and the platform are set first, and the data managers are
    /// initialized before any panel. Each panel Init goes through its property to the serialized
    /// field, so every one of those fields must be assigned in the Inspector.
    /// </summary>
    private void Awake()
    {
        PlatformType = MyPlatformType.Platform_Tap;
        Instance = this;
        NetWorkTime.Init();
        GameDataManager = GetComponent<GameDataManager>();
        GameDataManager.InitInfo();
        // ChengJiuM is reached through GameDataManager, so this line depends on the GetComponent
        // and InitInfo calls above it.
        GameDataManager.ChengJiuM.InitInfo();
        TurnBased = GetComponent<TurnBased>();
        TurnBased.InitInfo();

        LoadUI.Init();
        FuncUI.Init();
        JiuHuiUI.Init();
        PopBox.Init();
        LogTextUI.Init();
        ChengJiuUI.Init();
        SetUI.Init();
        TargetUI.Init();
        InputUI.Init();

        SignInUI.Init();
        RemoveadsUI.Init();

        ZiChanUI.Init();
        DuBoUI.Init();
        OtherUI.Init();
        GuaJiUI.Init();
        CaiPuUI.Init();
        BuyCellUI.Init();
        // Reapplies the stored preference: the same value is written back, and looping playback
        // starts when music is on.
        SetBGMState(IsPlayBGM());
    }

    /// <summary>
    /// Stores the state, then shows one panel and hides a fixed subset; panels not named in a case
    /// keep their current visibility. For example GameState_JiuHuiUI does not hide FuncUI, and only
    /// GameState_LoadUI touches PopBox, InputUI and OtherUI. A state with no case is only recorded.
    /// </summary>
    public void SetGameState(GameState state)
    {
        gameState = state;
        switch (state)
        {
            case GameState.GameState_LoadUI:
                LoadUI.Show();
                FuncUI.Hide();
                JiuHuiUI.Hide();
                TargetUI.Hide();
                PopBox.Hide();
                InputUI.Hide();
                SetUI.Hide();
                ZiChanUI.Hide();
                TargetUI.Hide();
                OtherUI.Hide();
                break;
            case GameState.GameState_funcUI:
                LoadUI.Hide();
                FuncUI.Show();
                JiuHuiUI.Hide();
                TargetUI.Hide();
                ChengJiuUI.Hide();
                SetUI.Hide();
                ZiChanUI.Hide();
                break;
            case GameState.GameState_JiuHuiUI:
                LoadUI.Hide();
                JiuHuiUI.Show();
                TargetUI.Hide();
                ChengJiuUI.Hide();
                SetUI.Hide();
                ZiChanUI.Hide();
                break;
            case GameState.GameState_targetUI:
                LoadUI.Hide();
                JiuHuiUI.Hide();
                TargetUI.Show();
                ChengJiuUI.Hide();
                SetUI.Hide();
                ZiChanUI.Hide();
                break;
            case GameState.GameState_chengJiuUI:
                LoadUI.Hide();
                JiuHuiUI.Hide();
                TargetUI.Hide();
                ChengJiuUI.Show();
                SetUI.Hide();
                ZiChanUI.Hide();
                break;
            case GameState.GameState_settUI:
                LoadUI.Hide();
                JiuHuiUI.Hide();
                TargetUI.Hide();
                ChengJiuUI.Hide();
                SetUI.Show();
                ZiChanUI.Hide();
                break;
            case GameState.GameState_zichanUI:
                LoadUI.Hide();
                JiuHuiUI.Hide();
                TargetUI.Hide();
                ChengJiuUI.Hide();
                SetUI.Hide();
                ZiChanUI.Show();
                break;
        }
    }

    /// <summary>
    /// Defaults to 1 so a fresh install plays music; any stored value other than 1 reads as off.
    /// </summary>
    public bool IsPlayBGM()
    {
        var key = "bgm";
        int value = PlayerPrefs.GetInt(key, 1);
        return value == 1; 
    }

    /// <summary>
    /// The preference is saved before the playing check, so it persists even when playback is
    /// already in the requested state. Turning music on while it plays returns without restarting
    /// the track.
    /// </summary>
    public void SetBGMState(bool b)
    {
        if(b)
        {
            PlayerPrefs.SetInt("bgm", 1);
            if (bgmSource.isPlaying)
            {
                return;
            }

            bgmSource.loop = true;
            bgmSource.Play();
        }
        else
        {
            PlayerPrefs.SetInt("bgm", 0);
            if(bgmSource.isPlaying)
            {
                bgmSource.Stop();
            }
        }
    }

    public LoadUI LoadUI
    {
        get { return loadui; }
    }

    public NetWorkTime NetWorkTime
    {
        get { return networktime; }
    }

    public FuncUI FuncUI
    {
        get { return funcUI; }
    }

    public JiuHuiUI JiuHuiUI
    {
        get { return jiuhuiUI; }
    }

    public PopBox PopBox
    {
        get { return popBox; }
    }

    public LogTextUI LogTextUI
    {
        get { return logTextUI; }
    }

    public ChengJiuUI ChengJiuUI
    {
        get { return chengjiuUI; }
    }

    public SetUI SetUI
    {
        get { return setUI; }
    }

    public TargetUI TargetUI
    {
        get { return targetUI; }
    }

    public InputUI InputUI
    {
        get { return inputUI; }
    }

    public SignInUI SignInUI
    {
        get { return signinUI; }
    }

    public RemoveadsUI RemoveadsUI
    {
        get { return removeadsui; }
    }

    public ZiChanUI ZiChanUI
    {
        get { return zichanUI; }
    }

    public OtherUI OtherUI
    {
        get { return otherUI; }
    }

    public GuaJiUI GuaJiUI
    {
        get { return guajiUI; }
    }

    public CaiPuUI CaiPuUI
    {
        get { return caipuUI; }
    }

    public DuBoUI DuBoUI
    {
        get { return duboUI; }
    }

    public BuyCellUI BuyCellUI
    {
        get { return buyCellUI;}
    }

    /// <summary>
    /// dt is passed unchanged to GameDataManager.UpdateEvent; the main panel's time and produce
    /// list are refreshed only after the data has advanced.
    /// </summary>
    public void UpdateEvent(float dt)
    {
        GameDataManager.UpdateEvent(dt);
        FuncUI.UpdateTime();
        FuncUI.UpdateProduceList();
    }

    // Start is called before the first frame update
    private void Start()
    {
        // Start runs after every Awake, so all panels have been initialized before the loading
        // panel is shown.
        SetGameState(GameState.GameState_LoadUI);
    }

    /// <summary>
    /// Opens a fixed external web page through Application.OpenURL.
    /// </summary>
    public void GamesUrl()
    {
        Application.OpenURL("https://www.taptap.com/developer/YOUR_DEVELOPER_ID/apps");
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void UpdatePersonShowInfo()
    {
        FuncUI.UpdatePersonInfo();
    }

    /// <summary>
    /// Prepares ads, then loads the save when OpenFile succeeds or starts a new game named Guest
    /// otherwise. Events are queued in the order offline profit, sign-in tips, autosave, TestInfo,
    /// and GameEventManager steps them in that list order. TurnBased.Reset runs once before and
    /// once after the save is read.
    /// </summary>
    public void EnterGame()
    {
        AdsManager.Instance.Ready();
        TurnBased.Reset();

        if (GameDataManager.OpenFile())
        {
            // Only a positive offline time queues the offline profit popup; a new game never gets
            // one.
            if (0 < GameDataManager.OffLineTime)
            {
                GameDataManager.GameEventM.AddGameEvent(new GameOffLineProfit());
            }
        }
        else
        {
            GameDataManager.NewGame("Guest");
        }

        if (GameDataManager.IsCanSignIn())
        {
            GameDataManager.GameEventM.AddGameEvent(new SignInTips());
        }
        GameDataManager.GameEventM.AddGameEvent(new SaveGameInfo());
        GameDataManager.GameEventM.AddGameEvent(new TestInfo());
        TurnBased.Reset();
        // The main panel is shown first and its clock refreshed after, so it opens with the
        // current time.
        SetGameState(GameState.GameState_funcUI);
        FuncUI.UpdateTime();
    }
}
