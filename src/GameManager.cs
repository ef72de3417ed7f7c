/// <summary>
/// Lazily created singleton holding shared game state. The private constructor forces all access
/// through Instance, and its pause, gameOver and levelComplete flags gate every trigger and
/// collision check in CollisionScript.
/// </summary>
public class GameManager
{
    private static GameManager instance;
    public int Counter;
    public bool FadeProcess;
    public bool b_ExitDialogEnable;
    public bool firstTime;
    public bool chartboostPlayed;

    public int DecoCount = 1;

    public bool pause;
    public bool gameOver;
    public bool levelComplete;
    public int previousRide;

    private GameManager()
    {
    }

    public static GameManager Instance
    {
        get
        {
            if (instance == null) instance = new GameManager();

            return instance;
        }
    }
}
