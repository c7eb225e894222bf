/*
 * Runs the pause menu and its tabbed pages, and writes slider values into RobotMovement's static
 * speeds. A pause-toggle input action flips between Pause and Resume. These show or hide the menu
 * and set Time.timeScale to 0 or 1, which stops or restarts the robot because its movement is
 * scaled by deltaTime. The game starts flagged as paused, and the speed labels refresh only while
 * paused.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;


public class UIController : MonoBehaviour
{

    
    [SerializeField] GameObject speedLabel;
    [SerializeField] GameObject turnLabel;
    public static bool GameIsPaused;
    public GameObject pauseMenuUI;
    private UISystem UIHandler;

    [SerializeField] GameObject SettingsPage;
    [SerializeField] GameObject DrivePage;
    [SerializeField] GameObject MapPage;
    GameObject currentTab;
    List<GameObject> pageList;
    void Awake()
    {
        UIHandler = new UISystem();
        // Starts flagged as paused, so the first toggle calls Resume; timeScale itself is not
        // changed here.
        GameIsPaused = true;
        
    }

    void Start()
    {
        SettingsPage.SetActive(false);
        DrivePage.SetActive(false);
        MapPage.SetActive(false);
        // currentTab must point at a real page before EnableSettingsPage runs, since that method
        // deactivates currentTab first.
        currentTab = SettingsPage;
        EnableSettingsPage();

        pageList = new List<GameObject>{ SettingsPage, DrivePage, MapPage};

        // Subscribed in Start, after Awake created UIHandler and OnEnable enabled it.
        UIHandler.UIControl.TogglePauseMenu.performed += ctx => ToggleMenu();
    }

    public void SetSpeed(float speed)
    {
        // Rounds to whole units, so a slider value of 37.6 is stored as 38.
        RobotMovement.throttleSpeed = Mathf.Round(speed);
    }

    public void SetTurn(float turnSpeed)
    {
        RobotMovement.turnSpeed = Mathf.Round(turnSpeed);
    }

    private void ToggleMenu()
    {
        if (GameIsPaused)
        {
            Resume();
        }
        else
        {
            Pause();
        }
    }

    void Update()
    {

        if (GameIsPaused)
        {
            speedLabel.GetComponent<TextMeshProUGUI>().text = RobotMovement.throttleSpeed.ToString();
            turnLabel.GetComponent<TextMeshProUGUI>().text = RobotMovement.turnSpeed.ToString();
        }
        
       
    }

    private void OnEnable()
    {
        UIHandler.Enable();
    }

    private void OnDisable()
    {
        UIHandler.Disable();
    }

    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    public void Pause()
    {
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
    }

    public void EnableSettingsPage()
    {
        // Each tab method hides currentTab and then shows its own page, so only one page is
        // visible at a time.
        currentTab.SetActive(false);
        SettingsPage.SetActive(true);
        currentTab = SettingsPage;

    }

    public void EnableDrivePage()
    {
        Debug.Log("Enabling Drive Page");
        currentTab.SetActive(false);
        DrivePage.SetActive(true);
        currentTab = DrivePage;
    }

    public void EnableMapPage()
    {
        currentTab.SetActive(false);
        MapPage.SetActive(true);
        currentTab = MapPage;
    }

}
