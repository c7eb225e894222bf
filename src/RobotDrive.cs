using UnityEngine;

/// <summary>
/// Empty behaviour; robot motion is handled by RobotMovement instead.
/// </summary>
public class RobotDrive : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
       

    }
}
