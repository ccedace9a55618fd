/*
 * The core of the virtual console, a singleton that runs the Off, Booting, InGame and Crashed
 * states. It maps mouse hits on the Screen mesh into the game world seen by screenCapture, spawns
 * pooled game objects and plays music and effects. Boot runs BootSequence, which starts the loaded
 * game or crashes if no game is loaded. Each frame it reads the mouse unless off and steps the
 * running game while in game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class HyperVisionCore : MonoBehaviour
{
    /// <summary>
    /// A static handle set in Awake, used by games, entries and buttons.
    /// </summary>
    public static HyperVisionCore HVCore;
    private Camera mainCam;

    public Camera screenCapture;

    public MeshRenderer Screen;
    /// <summary>
    /// The pixel size of Screen's main texture; positions passed to CreateObject and to the
    /// conversions are measured in these texels.
    /// </summary>
    public Vector2 Resolution;
    public AudioSource MusicChip;
    public AudioSource FXChip;

    public AudioClip[] soundFX;

    public Vector2 hitPoint;
    public Vector2 RealMousePos;
    /// <summary>
    /// The mouse position in game-world space with z at 0; games copy it onto their cursors.
    /// </summary>
    public Vector3 MousePos;

    public HVGameEntry loadedEntry;
    /// <summary>
    /// loadedGame is what the slot holds and runningGame is the game last started; UpdateGame
    /// crashes the console when they differ.
    /// </summary>
    public HVGame loadedGame;
    public HVGame runningGame;

    public enum ConsoleStates
    {
        Off,
        Booting,
        InGame,
        Crashed
    };
    //GameState machine
//OFF -> BOot -> In  game -> crash -> off

    public List<GameObject> currentGameObjectPool;

    public GameTimeMaster masterStreaming;

    public ConsoleStates currentState;

    public Animator Logo; //Boot game loading thing

    public GameObject crashArtifact;
    public AudioClip bootSound; 

    private void Awake()
    {
        HVCore = this;
        
        // Screen's first material must have a main texture at this point, since its size becomes
        // the resolution.
        Texture tex = Screen.materials[0].mainTexture;
        Resolution = new Vector2(tex.width, tex.height);

        mainCam = Camera.main;
    }


    void Start()
    {
        SetupLoadedGameEntry(null);
    }

    void Update()
    {
        // Mouse mapping runs in every state except Off, so cursors keep following while booting or
        // crashed.
        if (currentState != ConsoleStates.Off)
        {
            MouseInput();
        }

        if (currentState == ConsoleStates.InGame)
        {
            UpdateGame();
        }
    }

    /// <summary>
    /// Lets games run coroutines on the core, so ShutDown's StopAllCoroutines ends them too; null
    /// is ignored.
    /// </summary>
    public void StartHVCoroutine(IEnumerator coroutine)
    {
        if(coroutine!=null)
            StartCoroutine(coroutine);
    }
    
    /// <summary>
    /// Ending InGame closes the running game and ending Crashed clears the screen, so the old state
    /// is wound down before the new one begins.
    /// </summary>
    void ChangeState(ConsoleStates state)
    {
        EndState(currentState);
        StartState(state);
    }

    void StartState(ConsoleStates state)
    {
        currentState = state;

        switch (state)
        {
            case ConsoleStates.Off:
            {
                Debug.Log("Shutting down");
                ClearScreen();
                break;
            }
            case ConsoleStates.Booting:
            {
                Debug.Log("Booting");
                break;
            }
            case ConsoleStates.InGame:
            {
                Debug.Log("Launching " + loadedGame.GameName);
                break;
            }
            case ConsoleStates.Crashed:
            {
                //Load Crash
                Debug.Log("CRASHED");
                // Int Range excludes its top, so 16 to 63 crash artifacts are scattered at random
                // texels; ClearScreen removes them when the crash state ends.
                int rnd = UnityEngine.Random.Range(16, 64);
                for (int i = 0; i < rnd; i++)
                {
                    Vector2 pos = new Vector2(
                        UnityEngine.Random.Range(0f, Resolution.x),
                        UnityEngine.Random.Range(0f, Resolution.y));
                    
                    CreateObject(crashArtifact, pos);
                }
                break;
            }
            default:
                throw new ArgumentOutOfRangeException(nameof(state), state, null);
        }
    }

    void EndState(ConsoleStates state)
    {
        switch (state)
        {
            case ConsoleStates.Off:
                {
                    break;
                }
            case ConsoleStates.Booting:
                {
                    break;
                }
            case ConsoleStates.InGame:
                {
                    CloseGame();
                    break;
                }
            case ConsoleStates.Crashed:
                {
                    ClearScreen();
                    break;
                }
            default:
                throw new ArgumentOutOfRangeException(nameof(state), state, null);
        }
    }

    void MouseInput()
    {
        RealMousePos = Input.mousePosition;
        
        Ray mainray = mainCam.ScreenPointToRay(RealMousePos);
        
        RaycastHit hit;
        // The first ray goes from the main camera into the room, and only a hit on the Screen mesh
        // counts. A hit on anything else returns without touching the cursor, and a miss shows the
        // system cursor again.
        if (Physics.Raycast(mainray, out hit))
        {
            MeshRenderer objHit = hit.transform.GetComponent<MeshRenderer>();
            if (objHit != Screen || objHit == null)
            {
                return;
            }

            Cursor.visible = false;

            hitPoint = hit.point;

            MousePos = RealWorldToGameWorldPoint(hitPoint);

            if (Input.GetMouseButtonDown(0))
            {
                // A left click casts a second ray from screenCapture through the same texel into
                // the game world and calls OnGameClick on the first GameClickable it hits.
                Ray ray = RealWorldToGameWorldRay(hitPoint);
               RaycastHit hitScreen;

               Debug.Log("sending ray to game world");
                if (Physics.Raycast(ray, out hitScreen))
                {
                    GameClickable clickable = hitScreen.transform.GetComponent<GameClickable>();
                    if (clickable != null)
                    {
                        clickable.OnGameClick();
                    }
                }
            }
        }
        else
        {
            Cursor.visible = true;
        }
    }

    /// <summary>
    /// Works from the hitPoint field. It takes Screen's localScale as its world size, subtracts the
    /// lower-left corner and scales by pixels per unit. With the screen at x 0, a scale of 4 and
    /// 800 pixels of width, a hit at x 1 is 3 units in, which is texel 600, or viewport 0.75.
    /// </summary>
    public Vector3 RealWorldToGameWorldPoint(Vector3 point)
    {
        Vector3 screenPos = Screen.transform.position;
        Vector3 ScreenSize = Screen.transform.localScale;

        float screenStarterXpoint = screenPos.x - ScreenSize.x / 2;
        float screenStarterYpoint = screenPos.y - ScreenSize.y / 2;

        Vector2 localPositionOnScreen = new Vector2(hitPoint.x-screenStarterXpoint, hitPoint.y-screenStarterYpoint);

        float pixelSquare = Resolution.x / ScreenSize.x;
        float pixelSquarey = Resolution.y / ScreenSize.y;

        Vector2 localRatioPosition = new Vector2(localPositionOnScreen.x*pixelSquare, localPositionOnScreen.y*pixelSquarey);
        
        return TexPointToGameWorldPoint(localRatioPosition, Resolution);
    }
    
    /// <summary>
    /// Uses the same texel mapping as above but returns screenCapture's ray through that point, for
    /// click picking.
    /// </summary>
    public Ray RealWorldToGameWorldRay(Vector3 point)
    {
        Vector3 screenPos = Screen.transform.position;
        Vector3 ScreenSize = Screen.transform.localScale;

        float screenStarterXpoint = screenPos.x - ScreenSize.x / 2;
        float screenStarterYpoint = screenPos.y - ScreenSize.y / 2;

        Vector2 localPositionOnScreen = new Vector2(hitPoint.x-screenStarterXpoint, hitPoint.y-screenStarterYpoint);

        float pixelSquare = Resolution.x / ScreenSize.x;
        float pixelSquarey = Resolution.y / ScreenSize.y;

        Vector2 localRatioPosition = new Vector2(localPositionOnScreen.x*pixelSquare, localPositionOnScreen.y*pixelSquarey);

        return TexPointToGameWorldRay(localRatioPosition, Resolution);
    }
    
    public Vector3 TexPointToGameWorldPoint(Vector2 texPoint, Vector2 texSize)
    {
        // Dividing by texSize gives a 0 to 1 viewport point, so texel (400, 300) in an 800 by 600
        // texture is (0.5, 0.5); z is forced to 0 so that objects share one plane.
        Vector3 pos = screenCapture.ViewportToWorldPoint(new Vector2(texPoint.x/texSize.x, texPoint.y/texSize.y));
        pos.z = 0;
        
        return pos;
    }
    
    public Ray TexPointToGameWorldRay(Vector2 texPoint, Vector2 texSize)
    {
        return screenCapture.ViewportPointToRay(new Vector2(texPoint.x/texSize.x, texPoint.y/texSize.y));
    }
    
    public void PlayFX(int id)
    {
        // id indexes soundFX, and each call replaces whatever effect is playing; games use 0 and
        // 1.
        FXChip.loop = false;
        FXChip.clip = soundFX[id];
        FXChip.Play();
    }

    public void Boot()
    {
        // A running console is shut down first, which closes the game and clears the screen, so
        // Boot also acts as a restart.
        if (currentState != ConsoleStates.Off)
        {
            ShutDown();
        }
        
        ChangeState(ConsoleStates.Booting);
        StartCoroutine(BootSequence());
    }

    public IEnumerator BootSequence()
    {
        // Half a second dark, then a white screen with the logo and boot sound, then black after
        // half the sound's length.
        yield return new WaitForSeconds(0.5f);
        screenCapture.backgroundColor = Color.white;

        Logo.gameObject.SetActive(true);
        Logo.Play(0);
        MusicChip.loop = false;
        MusicChip.clip = bootSound;
        MusicChip.Play();
        
        yield return new WaitForSeconds(bootSound.length*0.5f);
        
        screenCapture.backgroundColor = Color.black;

        // Without a loaded game, the boot ends on the crash screen.
        if (loadedGame != null)
        {
            MusicChip.loop = true;
            StartGame(loadedGame);
        }
        else
        {
            ChangeState(ConsoleStates.Crashed);
        }

        
    }

    public void ShutDown()
    {
        if (currentState == ConsoleStates.Off)
        {
            return;
        }
        
        // Stopping coroutines first keeps a pending BootSequence or game sequence from acting
        // after the switch to Off.
        StopAllCoroutines();
        ChangeState(ConsoleStates.Off);
    }

    void ClearScreen()
    {
        // Destroys every object made through CreateObject, starts an empty pool and then hides the
        // logo.
        for (int i = currentGameObjectPool.Count-1; i >= 0; i--)
        {
            Destroy(currentGameObjectPool[i]);
        }

        currentGameObjectPool = new List<GameObject>();

        Logo.gameObject.SetActive(false);
    }
    
    public void StartGame(HVGame game)
    {
        ChangeState(ConsoleStates.InGame);
        runningGame = game;
        runningGame.StartGame();

        if (game.GameMusic != null)
        {
            MusicChip.clip = game.GameMusic;
            MusicChip.Play();
        }
    
        // Announces the start to masterStreaming as an Action holding "HYPERVISION" and the game's
        // name.
        masterStreaming.SendToStreaming(new Action(new string[] {"HYPERVISION", game.GameName}));
    }

    void UpdateGame()
    {
        // Unloading or swapping the slot mid-game makes loadedGame differ from runningGame, which
        // crashes the console; in Crashed, Update stops calling this until a reboot.
        if (runningGame != loadedGame && !currentState.Equals(ConsoleStates.Crashed))
        {
            ChangeState(ConsoleStates.Crashed);
        }
        if (currentState == ConsoleStates.Crashed)
        {
            return;
        }
    

        runningGame.GameUpdate();
    }

    void CloseGame()
    {
        // This runs when InGame ends: the music stops and the game's own CloseGame runs.
        MusicChip.Stop();
        MusicChip.clip = null;
        runningGame.CloseGame();
    }


    public GameObject CreateObject(GameObject obj, Vector2 pos)
    {
        // Objects are parented to GameSpaceAnchor and pooled, so ClearScreen can remove them; pos
        // is in texture pixels.
        GameObject gm =  Instantiate(obj, TexPointToGameWorldPoint(pos, Resolution), Quaternion.identity, GameSpaceAnchor);
        
        currentGameObjectPool.Add(gm);
        
        return gm;
    }

    public void LoadGame(HVGame gameToLoad)
    {
        // A game already in the slot first goes back to the library as a new entry.
        if (loadedGame == null)
        {
            loadedGame = gameToLoad;
            SetupLoadedGameEntry(gameToLoad);
        }
        else
        {
            UnloadGame();
            loadedGame = gameToLoad;
            SetupLoadedGameEntry(gameToLoad);
        }
        
    }

    public void UnloadGame()
    {
        // Callers only unload while a game is loaded; the game returns to the library as a fresh
        // entry and the slot is blanked.
        HVLibrary.TheOneAndOnly.AddGame(loadedGame);
        loadedGame = null;
        loadedEntry.MakeInvisible();
    }

    private void SetupLoadedGameEntry(HVGame game = null)
    {
        if (game == null)
        {
            loadedEntry.MakeInvisible();
        }
        else
        {
            loadedEntry.Setup(game);
        }
    }
    
    
    
    /// <summary>
    /// The parent for every object made by CreateObject.
    /// </summary>
    public Transform GameSpaceAnchor;
}
//Gestion PowerButton
public class OffButton : MonoBehaviour
{
   /// <summary>
   /// Clicking this object's collider turns the console off.
   /// </summary>
   private void OnMouseDown()
    {
       HyperVisionCore.HVCore.ShutDown();
    }
}
public class PowerButton : MonoBehaviour
{
    /// <summary>
    /// Clicking boots the console, or restarts it if it is already on.
    /// </summary>
    private void OnMouseDown()
    {
      HyperVisionCore.HVCore.Boot();
    }
}
