/*
 * Drives a robot object across a field from Input System actions, and lets UI calls swap the drive
 * scheme, course and camera. Each frame, Update reads the actions of the selected drive mode, then
 * moves and turns the transform by speed times Time.deltaTime. After moving, it resets the robot
 * and cones if the robot has fallen below the field. Selecting a course swaps the field material,
 * activates one cone parent and snapshots its children's poses the first time, so later resets
 * restore those poses. The two speeds are static and are written by the UI.
 */
using System.Collections.Generic;
using UnityEngine;


public class RobotMovement : MonoBehaviour
{
    /// <summary>
    /// Selects which of the three branches in Update reads input; it starts as ARCADE and changes
    /// only through the public Set methods.
    /// </summary>
    private enum DriveMode {ARCADE, TANK, MECANUM};
    private string currentCones;
    public GameObject bounceCones;
    public GameObject barrelCones;
    public GameObject slalomCones;
    public GameObject circuitCones;
    private Transform cones;
    private List<Vector3> coneChildrenOriginalPos;
    private List<Quaternion> coneChildrenOriginalRot;
    /// <summary>
    /// Per-course cache keyed by cone parent name. An entry is written the first time a course is
    /// activated and is never overwritten, so resets always return cones to where they stood at
    /// that first activation.
    /// </summary>
    private Dictionary<string, (List<Vector3>, List<Quaternion>)> savedCones = new Dictionary<string, (List<Vector3>, List<Quaternion>)>();
    
    private RobotController robotController;
    private Vector3 originalPos;
    private Quaternion originalRotation;
    /// <summary>
    /// Static so UIController can set them from sliders without a reference, and shared by every
    /// RobotMovement instance. Update scales them by Time.deltaTime, so they are per-second rates
    /// (units, and degrees for turning).
    /// </summary>
    public static float throttleSpeed;
    public static float turnSpeed;
    private float throttleInput;
    private float turnInput;
    private float horizontalMvmt;
    private float verticalMvmt;
    private float leftInput;
    private float rightInput;
    private float forwardInput;
    private float turnRate;
    public GameObject fieldObject;
    public Material slalomMat;
    public Material bounceMat;
    public Material circuitMat;
    public Material barrelMat;
    public Camera defaultCam;
    public Camera birdCam;
    public Camera fpvCam;
    private DriveMode currentDrive;

    private void Awake()
    {
        SetBirdCam();
        SetBounce();

        // Awake runs before OnEnable, so the controller must exist by here for OnEnable to call
        // Enable on it.
        robotController = new RobotController();
        throttleSpeed = 40f;
        turnSpeed = 150f;
        currentDrive = DriveMode.ARCADE;
        // The start pose is captured once, and ResetRobot returns here.
        originalPos = transform.position;
        originalRotation = transform.rotation;
        currentCones = "BounceCones";
        // SetBounce above already activated this course, so this call finds the cached snapshot
        // and only reassigns the current pose lists.
        ActivateCones("BounceCones");
    }

    /// <summary>
    /// Shows only the named cone parent, then points cones and the pose lists at it. An
    /// unrecognised label leaves the active set unchanged.
    /// </summary>
    private void ActivateCones(string coneLabel)
    {
        currentCones = coneLabel;
       
        // Activation must happen before the GameObject.Find call below, because Find only returns
        // active objects; the parent object's name must equal the label.
        if (currentCones.Equals("BounceCones"))
        {
            bounceCones.SetActive(true);
            barrelCones.SetActive(false);
            slalomCones.SetActive(false);
            circuitCones.SetActive(false);
        }
        else if (currentCones.Equals("BarrelCones"))
        {
            bounceCones.SetActive(false);
            barrelCones.SetActive(true);
            slalomCones.SetActive(false);
            circuitCones.SetActive(false);
        }
        else if (currentCones.Equals("SlalomCones"))
        {
            bounceCones.SetActive(false);
            barrelCones.SetActive(false);
            slalomCones.SetActive(true);
            circuitCones.SetActive(false);

        }
        else if (currentCones.Equals("CircuitCones"))
        {
            bounceCones.SetActive(false);
            barrelCones.SetActive(false);
            slalomCones.SetActive(false);
            circuitCones.SetActive(true);
        }

        // Get Cone gameObject transform
        cones = GameObject.Find(currentCones).transform;

        // Get Original cone positions and rotations, once a course
        if (!savedCones.ContainsKey(currentCones))
        {
            // Stores world-space poses in child order, which ResetRobot relies on when it indexes
            // these lists.
            coneChildrenOriginalPos = new List<Vector3>();
            coneChildrenOriginalRot = new List<Quaternion>();
            foreach (Transform cone in cones)
            {
                coneChildrenOriginalPos.Add(cone.position);
                coneChildrenOriginalRot.Add(cone.rotation);
            }
            savedCones[currentCones] = (coneChildrenOriginalPos, coneChildrenOriginalRot);
        }
        (coneChildrenOriginalPos, coneChildrenOriginalRot) = savedCones[currentCones];


    }

    private void OnEnable()
    {
        robotController.Enable();
    }

    private void OnDisable()
    {
        robotController.Disable();
    }
    // Start is called before the first frame update
    void Start()
    {


    }

    public void SetTank()
    {
        currentDrive = DriveMode.TANK;
    }

    public void SetArcade()
    {
        currentDrive = DriveMode.ARCADE;
    }

    public void SetMecanum()
    {
        currentDrive = DriveMode.MECANUM;
    }

    // Update is called once per frame
    void Update()
    {

        if (currentDrive == DriveMode.ARCADE)
        {
            
            throttleInput = robotController.ArcadeDrive.Move.ReadValue<float>();
            turnInput = robotController.ArcadeDrive.Turn.ReadValue<float>();

            // With throttleSpeed 40 and a 0.02 s frame, full throttle moves the robot 40 × 0.02 =
            // 0.8 units along its facing.
            transform.position += transform.forward * throttleInput * throttleSpeed * Time.deltaTime;
            if (throttleInput != 0)
            {
                // Turning is damped as throttle rises: full throttle (1) with full turn (1) gives
                // 1 / (1 + 1) = 0.5, half the rate of turning in place.
                turnInput = turnInput / (1 + Mathf.Abs(throttleInput));
            }
            transform.Rotate(0f, turnInput * turnSpeed * Time.deltaTime, 0);
        }
        else if (currentDrive == DriveMode.MECANUM)
        {
            verticalMvmt = robotController.MecanumDrive.VerticalMovement.ReadValue<float>();
            horizontalMvmt = robotController.MecanumDrive.HorizontalMovement.ReadValue<float>();
            turnInput = robotController.MecanumDrive.Turn.ReadValue<float>();

            transform.position += transform.forward * verticalMvmt * throttleSpeed * Time.deltaTime;
            // Strafing adds a sideways vector to the forward one, so full diagonal input moves
            // about 1.41 times throttleSpeed.
            transform.position += transform.right * horizontalMvmt * throttleSpeed * Time.deltaTime;
            transform.Rotate(0f, turnInput * turnSpeed * Time.deltaTime, 0);
        }
        else if (currentDrive == DriveMode.TANK)
        {
            leftInput = robotController.TankDrive.LeftInput.ReadValue<float>();
            rightInput = robotController.TankDrive.RightInput.ReadValue<float>();
            // Left 1 and right -1 give forward 0 and turnRate 2, a spin in place at twice
            // turnSpeed; left 1 and right 0.5 give forward 0.75 and turnRate 0.5.
            forwardInput = (leftInput + rightInput) / 2;
            turnRate = leftInput - rightInput;

            transform.position += transform.forward * forwardInput * throttleSpeed * Time.deltaTime;
            transform.Rotate(0f, turnRate * turnSpeed * Time.deltaTime, 0);
        }

        // Runs after movement in every mode, so a fall is caught on the same frame the robot drops
        // below the threshold.
        CheckIfFallen();
    }

    private void CheckIfFallen()
    {
        // Reset robot if y coordinate is lower than -8
        if (transform.position.y < -8)
        {
            ResetRobot();
        }
    }

    /// <summary>
    /// Cones are matched to the snapshot by child index, so the cone parent's child count and order
    /// must match what ActivateCones recorded.
    /// </summary>
    private void ResetRobot()
    {
        // Reset robot position
        transform.position = originalPos;
        transform.rotation = originalRotation;

        // Reset cone positions
        for (int i = 0; i < cones.childCount; i++)
        {
            
            Transform cone = cones.GetChild(i);
            cone.position = coneChildrenOriginalPos[i];
            cone.rotation = coneChildrenOriginalRot[i];

            // Enabling and disabling rigidbodies fixed the issue of the cones falling at different
            // rates after resetting the robot.
            cone.GetComponent<Rigidbody>().isKinematic = true;
            cone.GetComponent<Rigidbody>().isKinematic = false;
        }
        

    }

    public void SetSlalom()
    {
        // Each course setter swaps the field material and then switches cones, so the material and
        // label given must belong to the same course.
        fieldObject.GetComponent<Renderer>().material = slalomMat;
        ActivateCones("SlalomCones");
    }

    public void SetBarrel()
    {
        fieldObject.GetComponent<Renderer>().material = barrelMat;
        ActivateCones("BarrelCones");
    }

    public void SetBounce()
    {
        fieldObject.GetComponent<Renderer>().material = bounceMat;
        ActivateCones("BounceCones");
    }

    public void SetCircuit()
    {
        fieldObject.GetComponent<Renderer>().material = circuitMat;
        ActivateCones("CircuitCones");
    }

    public void SetBirdCam()
    {

        // Each camera setter enables one of the three cameras and disables the other two.
        fpvCam.enabled = false;
        defaultCam.enabled = false;
        birdCam.enabled = true;
    }
    public void SetDefaultCam()
    {
        
        fpvCam.enabled = false;
        birdCam.enabled = false;
        defaultCam.enabled = true;
    }

    public void SetFPVCam()
    {
        
        birdCam.enabled = false;
        defaultCam.enabled = false;
        fpvCam.enabled = true;
    }
}
