/*
 * Runs the car-selection scene. Awake textures the garage meshes and gathers the seven car meshes;
 * Start restores the saved car and colour from PlayerPrefs, falling back to car 0 when
 * UnlockManager reports the saved car locked at the saved difficulty. GoToNext, GoToPrev and
 * OnChangeColor update the shared _currentIndex, _colorIndex and _isLocked, which decide what
 * OnBack and OnContinue save and whether OnContinue may leave. Update turns drags into a spin
 * speed that LateUpdate applies to the platform. Both exits schedule CleanUpLevel 0.4 s later.
 */
using System.Collections;
using UnityEngine;

public class CarSelectionController : UIController
{
    /* Asset path prefix*/
    private const string ASSETS_PATH = "Images/car_selection/";

    private const string TEXTURE_PATH = "Textures/";

    /// <summary>
    /// Must equal the lengths of _cars, _carList and _carNames, which all share the same car index
    /// 0–6.
    /// </summary>
    private const int TOTAL_CAR = 7;

    /// <summary>
    /// Colour indices cycle 0, 1, 2 and become the file suffixes car_color_00 to car_color_02.
    /// </summary>
    private const int TOTAL_COLOR = 3;

    // Material, we will use to apply our color / texture changes to.
    public Renderer garage01;
    public Renderer garage02;
    public Renderer grassRoad;
    public Renderer alphaMat;

    /// <summary>
    /// Spec image names, one per car, in the same order as _cars.
    /// </summary>
    private ArrayList _carList = new ArrayList ();

    /// <summary>
    /// Texture folder name per car, also saved as KEY_CAR_NAME; the order matches _cars.
    /// </summary>
    private ArrayList _carNames = new ArrayList ();

    private float _baseRotationSpeed = 0.2f;

    private float _baseRotationSmooth = 1f;

    /// <summary>
    /// Degrees per frame that LateUpdate turns the platform when no finger is down; a drag
    /// overwrites it, and afterwards it eases toward 0.1.
    /// </summary>
    private float _baseTargetRotationSpeed = 0.1f;

    private GUILayer guiLayer;

    /// <summary>
    /// Turns finger pixels per frame into degrees; Update and LateUpdate use the same formula, so a
    /// drag and its leftover spin match.
    /// </summary>
    private float ROTATION_SPEED = 4f;

    private string garage01Name = "garage_01";
    private string garage02Name = "garage_02";
    private string grassRoadName = "grassroad_texture";
    private string alphaName = "alpha_texture";
    private string lmapName = "garage_lmap";

    private int _currentIndex;

    private int _colorIndex;

    private GUITexture _carSpec;

    private bool _isLocked;

    private UnlockManager _unlockManager;

    /// <summary>
    /// A drag spins the platform only if it began strictly between touchMinY and touchMaxY, in
    /// screen pixels. Start rescales both values: with HEIGHT_FACTOR 2 and no IS_IPAD step, 30..200
    /// becomes 60..400.
    /// </summary>
    private int touchMinY = 30;

    private int touchMaxY = 200;

    /// <summary>
    /// The car index plus one is appended, e.g. index 2 gives "Unlock_Car3", the name UnlockManager
    /// turns into a key.
    /// </summary>
    private string strPrefix = "Unlock_Car";

    private Transform _baseTrans;

    /// <summary>
    /// The order set in Awake defines the car index used by every list and PlayerPrefs key here.
    /// </summary>
    private GameObject[] _cars;

    private int _diffLevel;

    private bool startedTouch;

    private Vector2 touchStartPoint;

    private Vector2 touchEndPoint;

    bool usingUserFinger = false;

    float fingerXdiff = 0f;

    /// <summary>
    /// Where ShowLockedPopUp places the lock badge; Start swaps in another position when IS_IPAD is
    /// set.
    /// </summary>
    private Vector3 _lockPos = new Vector3 (0f, 0.7f, 0f);

    public override void Awake ()
    {
        base.Awake ();

        CONST.InitTextureProperty ();

        GameUtil.AdjustGUIText (FindObjectsOfType(typeof(GUIText)));
        GameUtil.AdjustGUITexture (FindObjectsOfType (typeof(GUITexture)));

        // GameObject.Find returns null when no active object has that name, so each of these scene
        // objects must exist or the next line throws.
        GameObject go = GameObject.Find ("walls_mesh");
        garage01 = go.GetComponentInChildren (typeof(Renderer)) as Renderer;

        go = GameObject.Find ("props_0001_mesh");
        garage02 = go.GetComponentInChildren (typeof(Renderer)) as Renderer;

        go = GameObject.Find ("road_mesh");
        grassRoad = go.GetComponentInChildren (typeof(Renderer)) as Renderer;

        go = GameObject.Find ("fencing_mesh");
        alphaMat = go.GetComponentInChildren (typeof(Renderer)) as Renderer;

        if (CONST.IS_IPAD) {
            // Only when IS_IPAD is set, a BottomFiller prefab instance is added to the scene; the
            // go variable is then reused.
            go = Instantiate (Resources.Load ("Prefabs/UI/BottomFiller"))as GameObject;
        }

        _cars = new GameObject[TOTAL_CAR];
         
        // GameObject.Find only finds active objects, so these lookups rely on the cars still being
        // active here; Start hides them afterwards.
        _cars [0] = GameObject.Find ("silvia_mesh");
        _cars [1] = GameObject.Find ("pontiacgto_mesh");
        _cars [2] = GameObject.Find ("impreza_mesh");
        _cars [3] = GameObject.Find ("supra_mesh");
        _cars [4] = GameObject.Find ("skyline_mesh");
        _cars [5] = GameObject.Find ("mustang_mesh");
        _cars [6] = GameObject.Find ("350z_mesh");
    
        go = GameObject.Find ("camera_marker");
        _baseTrans = GameObject.Find ("platform_mesh").transform;
        go.transform.parent.renderer.enabled = false;

        // sharedMaterial changes the material asset itself, so every renderer using it sees the
        // texture, and leaving the scene does not undo it; CleanUpLevel clears these.
        garage01.sharedMaterial.mainTexture = LoadTexture (TEXTURE_PATH + "Garage/" + CONST.GARAGE_TEX_OFFSET [0] + garage01Name);

        garage02.sharedMaterial.mainTexture = LoadTexture (TEXTURE_PATH + "Garage/" + CONST.GARAGE_TEX_OFFSET [1] + garage02Name);

        grassRoad.sharedMaterial.mainTexture = LoadTexture (TEXTURE_PATH + "Garage/" + CONST.GARAGE_TEX_OFFSET [2] + grassRoadName);

        alphaMat.sharedMaterial.mainTexture = LoadTexture (TEXTURE_PATH + "Garage/" + CONST.GARAGE_TEX_OFFSET [3] + alphaName);

        // One lightmap, loaded from the fourth offset entry, goes on the garage, props and road
        // materials; the fencing material gets none.
        Texture tmpLMap = LoadTexture (TEXTURE_PATH + "Garage/" + CONST.GARAGE_TEX_OFFSET [3] + lmapName);

        garage01.sharedMaterial.SetTexture ("_LightMap", tmpLMap);
        garage02.sharedMaterial.SetTexture ("_LightMap", tmpLMap);
        grassRoad.sharedMaterial.SetTexture ("_LightMap", tmpLMap);

        print ("Textures/Garage/" + CONST.GARAGE_TEX_OFFSET [0] + garage01Name);
    }

    public override void Start ()
    {
        base.Start ();
        Invoke ("HideLoadingScreen", 1f);

        guiLayer = Camera.main.GetComponent ("GUILayer") as GUILayer;

        _carList.Add ("carselect_car01_specs");
        _carList.Add ("carselect_car02_specs");
        _carList.Add ("carselect_car03_specs");
        _carList.Add ("carselect_car04_specs");
        _carList.Add ("carselect_car05_specs");
        _carList.Add ("carselect_car06_specs");
        _carList.Add ("carselect_car07_specs");

        _carNames.Add ("silvia");
        _carNames.Add ("pontiacgto");
        _carNames.Add ("impreza");
        _carNames.Add ("supra");
        _carNames.Add ("skyline");
        _carNames.Add ("mustang");
        _carNames.Add ("350z");
        
        _carSpec = GameObject.Find ("car_specs").guiTexture;

        _unlockManager = UnlockManager.GetInstance ();

        // Every car starts hidden; ChangeColor below reactivates only the selected one.
        for (int i = 0; i < _cars.Length; i++) {
            _cars [i].active = false;
        }
        
        _diffLevel = PlayerPrefs.GetInt (CONST.KEY_DIFFICULTY_LEVEL, 0);

        _currentIndex = PlayerPrefs.GetInt (CONST.KEY_LAST_SELECTED_CAR, 0);
        // Colour is saved per car: the key is KEY_LAST_SELECTED_COLOR followed by the car index,
        // e.g. the constant plus "3" for car 3.
        _colorIndex = PlayerPrefs.GetInt (CONST.KEY_LAST_SELECTED_COLOR + _currentIndex, 0);
        _isLocked = _unlockManager.IsLocked (_unlockManager.NameToKey (strPrefix + (_currentIndex + 1)), _diffLevel);

        // A locked saved car falls back to car 0, which is never locked, in car 0's saved colour.
        if (_isLocked) {
            _currentIndex = 0;
            _colorIndex = PlayerPrefs.GetInt (CONST.KEY_LAST_SELECTED_COLOR + _currentIndex, 0);
            _isLocked = false;
        }

        ChangeColor (_currentIndex, _colorIndex);

        Invoke ("CheckTutorial", 1f);
        
        if (CONST.IS_IPAD) {
            // The float cast avoids integer division; e.g. a screen twice BASE_WIDTH gives 2, so
            // 30..200 becomes 60..400 plus UI_Y_OFFSET.
            float widthFactor = (float)Screen.width / CONST.BASE_WIDTH;

            touchMinY = (int)(touchMinY * widthFactor) + CONST.UI_Y_OFFSET;
            touchMaxY = (int)(touchMaxY * widthFactor) + CONST.UI_Y_OFFSET;

            _lockPos = new Vector3 (0.4f, 0.42f, 0f);
        }

        // Applied on every device after the IS_IPAD step, so in that case the band is scaled by
        // both factors.
        touchMinY = (int)(touchMinY * CONST.HEIGHT_FACTOR);
        touchMaxY = (int)(touchMaxY * CONST.HEIGHT_FACTOR);

        string filename = _carList [_currentIndex] as string;

        _carSpec.texture = LoadTexture (ASSETS_PATH + filename);

    }

    /// <summary>
    /// Undoes the texture assignments. The shared garage materials lose their main textures and
    /// lightmaps, and each car is reactivated and its material's texture cleared. Reached through
    /// Invoke 0.4 s after OnBack or OnContinue.
    /// </summary>
    private void CleanUpLevel ()
    {
        garage01.sharedMaterial.mainTexture = null;

        garage02.sharedMaterial.mainTexture = null;

        grassRoad.sharedMaterial.mainTexture = null;

        alphaMat.sharedMaterial.mainTexture = null;

        garage01.sharedMaterial.SetTexture ("_LightMap", null);
        garage02.sharedMaterial.SetTexture ("_LightMap", null);
        grassRoad.sharedMaterial.SetTexture ("_LightMap", null);

        for (int i = 0; i < _cars.Length; i++) {
            _cars [i].active = true;

            Renderer carRenderer = _cars [i].renderer;
            carRenderer.material.mainTexture = null;
        }
    }

    /// <summary>
    /// Reads touches only. A touch that hits a GUI element on layer 17 makes the method return,
    /// skipping that touch and the rest of this frame's touches.
    /// </summary>
    public override void Update ()
    {
        for (int i = 0; i < Input.touches.Length; i++) {
            Touch t = Input.touches [i];

            GUIElement elt = guiLayer.HitTest (t.position);

            if (elt && elt.gameObject.layer == 17) {
                return;
            }

            // Began switches LateUpdate to finger mode wherever the touch starts; only Moved and
            // Ended check the band.
            if (t.phase == TouchPhase.Began) {
                this.startedTouch = true;
                usingUserFinger = true;
                touchStartPoint = t.position;
            }

            if (t.phase == TouchPhase.Canceled) {
                this.startedTouch = false;
                usingUserFinger = false;
            }

            if (t.phase == TouchPhase.Moved) {
                if (touchStartPoint.y < touchMaxY && touchStartPoint.y > touchMinY) {
                    fingerXdiff = t.deltaPosition.x;
                    // E.g. a 10-pixel move in a 0.02 s frame gives -10 × 0.02 × 4 = -0.8 degrees.
                    // Storing it here lets the platform keep that speed after release.
                    _baseTargetRotationSpeed = -fingerXdiff * Time.deltaTime * ROTATION_SPEED;
                }

            }

            if (t.phase == TouchPhase.Ended) {
                usingUserFinger = false;
                if (touchStartPoint.y < touchMaxY && touchStartPoint.y > touchMinY) {
                    touchEndPoint = t.position;

                    this.startedTouch = false;
                }
            }
        }
    }

    public void LateUpdate ()
    {
        if (!usingUserFinger) {
            // Lerp by deltaTime closes a fraction of the gap each frame: from -0.8 with deltaTime
            // 0.02, the speed becomes -0.8 + 0.9 × 0.02 = -0.782, decaying toward 0.1.
            _baseTargetRotationSpeed = Mathf.Lerp (_baseTargetRotationSpeed, 0.1f, Time.deltaTime);
            _baseTrans.Rotate (Vector3.up, _baseTargetRotationSpeed);

        } else {
            // While a finger is down, the last Moved delta keeps turning the platform every frame,
            // even if the finger holds still.
            _baseTrans.Rotate (Vector3.up, -fingerXdiff * Time.deltaTime * ROTATION_SPEED);
        }
    }

    /// <summary>
    /// The old car is hidden before the index moves, and the new car's lock state is read before
    /// its texture and popup are chosen. _isLocked then blocks colour changes and Continue, and
    /// stops OnBack from saving the car.
    /// </summary>
    private void GoToNext ()
    {
        _cars [_currentIndex].active = false;

        PlaySoundById(UISound.CHANGE_SELECTION_SOUND);

        _currentIndex = (_currentIndex + 1) % TOTAL_CAR;

        string filename = _carList [_currentIndex] as string;

        _carSpec.texture = LoadTexture (ASSETS_PATH + filename);

        _isLocked = _unlockManager.IsLocked (_unlockManager.NameToKey (strPrefix + (_currentIndex + 1)), _diffLevel);

        _cars [_currentIndex].active = true;

        // An unlocked car gets its own saved colour back, defaulting to 0.
        if (!_isLocked) {
            _colorIndex = PlayerPrefs.GetInt (CONST.KEY_LAST_SELECTED_COLOR + _currentIndex, 0);

            ChangeColor (_currentIndex, _colorIndex);
            PopUpManager.GetInstance ().HideLockedPopUp ();

        } else {
            Renderer carRenderer = _cars [_currentIndex].renderer;
            carRenderer.material.mainTexture = LoadTexture (GetCarTextureBasePath () + "locked");

            PopUpManager.GetInstance ().ShowLockedPopUp (_lockPos, true);
        }
    }

    private void GoToPrev ()
    {
        _cars [_currentIndex].active = false;

        PlaySoundById(UISound.CHANGE_SELECTION_SOUND);

        // Adding TOTAL_CAR keeps the left side non-negative, since C# % keeps the dividend's sign:
        // from 0, (0 - 1 + 7) % 7 = 6.
        _currentIndex = (_currentIndex - 1 + TOTAL_CAR) % TOTAL_CAR;
        
        string filename = _carList [_currentIndex] as string;


        _carSpec.texture = LoadTexture (ASSETS_PATH + filename);

        _isLocked = _unlockManager.IsLocked (_unlockManager.NameToKey (strPrefix + (_currentIndex + 1)), _diffLevel);

        _cars [_currentIndex].active = true;
       
        if (!_isLocked) {
            _colorIndex = PlayerPrefs.GetInt (CONST.KEY_LAST_SELECTED_COLOR + _currentIndex, 0);

            ChangeColor (_currentIndex, _colorIndex);
            PopUpManager.GetInstance ().HideLockedPopUp ();
        } else {
            Renderer carRenderer = _cars [_currentIndex].renderer;
            carRenderer.material.mainTexture = LoadTexture (GetCarTextureBasePath () + "locked");

            PopUpManager.GetInstance ().ShowLockedPopUp (_lockPos, true);
        }
    }

    /// <summary>
    /// Resources.Load returns null for a missing path, so callers assign a null texture rather than
    /// failing.
    /// </summary>
    private Texture LoadTexture (string fileName)
    {
        Texture tex = Resources.Load (fileName, typeof(Texture)) as Texture;
        
        return tex;
    }

    public void OnBack ()
    {
        // Only an unlocked selection is saved, so the stored car is one the player could pick.
        if (!_isLocked) {
            PlayerPrefs.SetInt (CONST.KEY_LAST_SELECTED_CAR, _currentIndex);
            
            PlayerPrefs.SetInt (CONST.KEY_LAST_SELECTED_COLOR + _currentIndex, _colorIndex);
        }
      
        Invoke ("CleanUpLevel", 0.4f);
        PlaySoundById(UISound.SELECT_SOUND);
        StartCoroutine (LoadLevelByName (CONST.MAIN_MENU));
    }

    public void OnContinue ()
    {
        // A locked car only plays the locked sound and shows its message; OnPopUpClose brings the
        // lock badge back.
        if (_isLocked) {
            PlaySoundById (UISound.LOCKED_SOUND);

            PopUpManager.GetInstance ().ShowInfoPopUp(GetLockedMsg(_currentIndex),this.gameObject,"OnPopUpClose",PopUpTitleId.PopUp_Title_Locked);
        } else {
            PlayerPrefs.SetInt (CONST.KEY_LAST_SELECTED_CAR, _currentIndex);
            PlayerPrefs.SetInt (CONST.KEY_LAST_SELECTED_COLOR, _colorIndex);
      
            Invoke ("CleanUpLevel", 0.4f);

            // In-game texture path, e.g. car 2 with colour 1 gives Textures/Car/ +
            // IN_GAME_CAR_TEX_OFFSET + "impreza/car_color_01"; it is saved as KEY_CAR_COLOR.
            string color = TEXTURE_PATH + "Car/" + CONST.IN_GAME_CAR_TEX_OFFSET + (string)_carNames [_currentIndex] + "/car_color_0" + _colorIndex;

            PlayerPrefs.SetString (CONST.KEY_CAR_NAME, (string)_carNames [_currentIndex]);
            PlayerPrefs.SetString (CONST.KEY_CAR_COLOR, color);

            CONST.InitCarProperty (_currentIndex);

            PlaySoundById(UISound.SELECT_SOUND);
      
            StartCoroutine (LoadLevelByName (CONST.TRACK_SELECTION));
        }
    }

    /// <summary>
    /// Maps car index 1–6 to LockedCar02–LockedCar07, the message number being the index plus one;
    /// car 0 and any other index yield null.
    /// </summary>
    private string GetLockedMsg (int index)
    {
        if (index == 1) {
            return PopUpBodyText.LockedCar02;
        } else if (index == 2) {
            return PopUpBodyText.LockedCar03;
        } else if (index == 3) {
            return PopUpBodyText.LockedCar04;
        } else if (index == 4) {
            return PopUpBodyText.LockedCar05;
        } else if (index == 5) {
            return PopUpBodyText.LockedCar06;
        } else if (index == 6) {
            return PopUpBodyText.LockedCar07;
        }
  
        return null;
    }

    public void OnChangeCarLeft ()
    {
        // SendMessage calls GoToPrev on every script on this GameObject that defines it.
        SendMessage ("GoToPrev");
    }

    public void OnChangeCarRight ()
    {
        SendMessage ("GoToNext");
    }

    public void OnChangeColor ()
    {
        if (_isLocked) {

            PlaySoundById (UISound.LOCKED_SOUND);
            PopUpManager.GetInstance ().ShowInfoPopUp (GetLockedMsg (_currentIndex), this.gameObject, "OnPopUpClose", PopUpTitleId.PopUp_Title_Locked);
        } else {
            PlaySoundById(UISound.CHANGE_SELECTION_SOUND);

            _colorIndex = (_colorIndex + 1) % TOTAL_COLOR;

            ChangeColor (_currentIndex, _colorIndex);
        }
    }

    /// <summary>
    /// Activates the car, saves the colour and sets the garage texture; .material gives the
    /// renderer its own material copy, so other cars are unaffected.
    /// </summary>
    private void ChangeColor (int carIndex, int colorIndex)
    {
        _cars [carIndex].active = true;

        // Saves the fields _currentIndex and _colorIndex, not the parameters; every caller here
        // passes those same values.
        PlayerPrefs.SetInt (CONST.KEY_LAST_SELECTED_COLOR + _currentIndex, _colorIndex);

        // E.g. car 0 with colour 2 gives the base path + "silvia/car_color_02".
        string filename = GetCarTextureBasePath () + (string)_carNames [carIndex] + "/car_color_0" + colorIndex;
        Renderer carRenderer = _cars [carIndex].renderer;
        carRenderer.material.mainTexture = LoadTexture (filename);
    }

    /// <summary>
    /// Base path for car textures in this scene, holding the per-car folders and the "locked"
    /// texture; OnContinue uses IN_GAME_CAR_TEX_OFFSET instead.
    /// </summary>
    private string GetCarTextureBasePath ()
    {
        return TEXTURE_PATH + "Car/" + CONST.GARAGE_CAR_TEX_OFFSET;
    }

    /// <summary>
    /// Callback for the locked info popup; whatever the answer, a car that is still locked gets its
    /// lock badge again.
    /// </summary>
    private void OnPopUpClose(PopUpResponse pType)
    {
        print (pType.ToString() + " Lock State: " + _isLocked);
        if(_isLocked)
        {
            PopUpManager.GetInstance ().ShowLockedPopUp (_lockPos, true);
        }
    }
    
    private void CheckTutorial()
    {
        // Only a stored 1 asks; a missing key reads as 0 and skips the question.
        if(PlayerPrefs.GetInt(CONST.KEY_SHOW_TUTORIAL,0)==1)
        {
            PopUpManager.GetInstance().ShowYesNoPopUp("Would you like to\nlearn how to play?",this.gameObject,"OnPopUpTutorial",PopUpTitleId.PopUp_Title_Tip);
        }
    }

    private void OnPopUpTutorial (PopUpResponse pType)
    {
        print(pType.ToString());

        // Cleared on any answer, so the question comes once until the flag is set to 1 again.
        PlayerPrefs.SetInt (CONST.KEY_SHOW_TUTORIAL, 0);

        if (pType == PopUpResponse.PopUp_Yes) {
            StartCoroutine(LoadLevelByName(CONST.TUTORIAL));
        }
    }

}
