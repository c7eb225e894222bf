using UnityEngine.InputSystem;

/// <summary>
/// The menu's input actions, as the input-action asset defines them: Escape toggles the pause menu.
/// </summary>
public class UISystem
{
    public class UIControlActions
    {
        public readonly InputAction TogglePauseMenu = new InputAction(binding: "<Keyboard>/escape");
    }

    public readonly UIControlActions UIControl = new UIControlActions();

    public void Enable()
    {
        UIControl.TogglePauseMenu.Enable();
    }

    public void Disable()
    {
        UIControl.TogglePauseMenu.Disable();
    }
}
