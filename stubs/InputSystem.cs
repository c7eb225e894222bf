// Stand-in for Unity's Input System package (UnityEngine.InputSystem), not the package: an action
// bound to one control path, whose value the host sets as a device would.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        private static readonly Dictionary<string, float> controls = new Dictionary<string, float>();
        private static readonly List<InputAction> actions = new List<InputAction>();
        private readonly string binding;
        private bool enabled;
        public event Action<CallbackContext> performed;

        public InputAction(string binding)
        {
            this.binding = binding;
            actions.Add(this);
        }

        public void Enable()
        {
            enabled = true;
        }

        public void Disable()
        {
            enabled = false;
        }

        /// <summary>
        /// The bound control's current value while enabled, else 0.
        /// </summary>
        public T ReadValue<T>() where T : struct
        {
            float value = 0f;
            if (enabled)
            {
                controls.TryGetValue(binding, out value);
            }
            return (T)(object)value;
        }

        /// <summary>
        /// Host hook: a device sets a control's value; a press performs the enabled actions bound to it.
        /// </summary>
        public static void SetControl(string path, float value)
        {
            controls[path] = value;
            if (value == 0f)
            {
                return;
            }
            foreach (InputAction action in actions)
            {
                if (action.enabled && action.binding == path)
                {
                    action.performed?.Invoke(new CallbackContext());
                }
            }
        }

        internal static void ReleaseAll()
        {
            controls.Clear();
            actions.Clear();
        }

        public struct CallbackContext
        {
        }
    }
}
