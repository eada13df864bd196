// Stand-in for Unity's Input System: an asset read from an .inputactions file, its maps and
// actions. The host fires an action with Perform and Cancel.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.InputSystem
{
    public class InputActionAsset : Object
    {
        private readonly List<InputActionMap> maps = new List<InputActionMap>();

        /// <summary>
        /// Reads the asset's name and its maps' actions by name.
        /// </summary>
        public static InputActionAsset FromJson(string json)
        {
            var asset = new InputActionAsset();
            using var document = JsonDocument.Parse(json);
            asset.name = document.RootElement.GetProperty("name").GetString();
            foreach (var mapElement in document.RootElement.GetProperty("maps").EnumerateArray())
            {
                var map = new InputActionMap { name = mapElement.GetProperty("name").GetString() };
                foreach (var action in mapElement.GetProperty("actions").EnumerateArray())
                {
                    map.actions.Add(new InputAction { name = action.GetProperty("name").GetString() });
                }
                asset.maps.Add(map);
            }
            return asset;
        }

        public InputActionMap FindActionMap(string nameOrId)
        {
            return maps.Find(map => map.name == nameOrId);
        }
    }

    public class InputActionMap
    {
        public string name;
        internal readonly List<InputAction> actions = new List<InputAction>();

        public InputAction FindAction(string nameOrId)
        {
            return actions.Find(action => action.name == nameOrId);
        }
    }

    public class InputAction
    {
        public string name;
        private object value;

        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public TValue ReadValue<TValue>() where TValue : struct
        {
            return value is TValue read ? read : default;
        }

        /// <summary>
        /// Fires performed; ReadValue then gives the value handed in.
        /// </summary>
        public void Perform(object handed = null)
        {
            value = handed;
            performed?.Invoke(new CallbackContext(this));
        }

        /// <summary>
        /// Fires canceled; ReadValue then gives the default value.
        /// </summary>
        public void Cancel()
        {
            value = null;
            canceled?.Invoke(new CallbackContext(this));
        }

        public struct CallbackContext
        {
            public CallbackContext(InputAction action)
            {
                this.action = action;
            }

            public InputAction action { get; }
        }
    }
}
