/*
 * Holds the robot's drive input actions in three maps, one per drive style, each action bound to a
 * single gamepad stick axis. Enable and Disable switch all seven actions at once through Actions,
 * so every style's actions read their sticks together.
 */
using UnityEngine.InputSystem;

/// <summary>
/// The robot's input actions, one map for each drive style, as the input-action asset defines them.
/// Each action is bound to one control path.
/// </summary>
public class RobotController
{
    public class ArcadeDriveActions
    {
        /// <summary>
        /// Several actions in different maps share one control path: left stick y drives Move here,
        /// VerticalMovement and LeftInput too.
        /// </summary>
        public readonly InputAction Move = new InputAction(binding: "<Gamepad>/leftStick/y");
        public readonly InputAction Turn = new InputAction(binding: "<Gamepad>/rightStick/x");
    }

    public class MecanumDriveActions
    {
        public readonly InputAction VerticalMovement = new InputAction(binding: "<Gamepad>/leftStick/y");
        public readonly InputAction HorizontalMovement = new InputAction(binding: "<Gamepad>/leftStick/x");
        public readonly InputAction Turn = new InputAction(binding: "<Gamepad>/rightStick/x");
    }

    public class TankDriveActions
    {
        public readonly InputAction LeftInput = new InputAction(binding: "<Gamepad>/leftStick/y");
        public readonly InputAction RightInput = new InputAction(binding: "<Gamepad>/rightStick/y");
    }

    public readonly ArcadeDriveActions ArcadeDrive = new ArcadeDriveActions();
    public readonly MecanumDriveActions MecanumDrive = new MecanumDriveActions();
    public readonly TankDriveActions TankDrive = new TankDriveActions();

    public void Enable()
    {
        foreach (InputAction action in Actions())
        {
            action.Enable();
        }
    }

    public void Disable()
    {
        foreach (InputAction action in Actions())
        {
            action.Disable();
        }
    }

    /// <summary>
    /// An action added to a map must also be listed here, or Enable and Disable skip it.
    /// </summary>
    private InputAction[] Actions()
    {
        return new[] { ArcadeDrive.Move, ArcadeDrive.Turn, MecanumDrive.VerticalMovement,
            MecanumDrive.HorizontalMovement, MecanumDrive.Turn, TankDrive.LeftInput, TankDrive.RightInput };
    }
}
