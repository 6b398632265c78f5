using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemChecker : MonoBehaviour {

    /// copy this script to some GameObject, preferably to scene root.
    /// or you can attach this script to any active GameObject in your scene,
    /// either way it will check if there is an EventSystem in the scene and either
    /// create one if none is found or enable it
    void Awake() {
        //  Checks if there is a GameObject of type EventSystem in the scene
        //  if not found then create one. I add InputModule in newer version of Unity.
        if (!Object.FindObjectOfType<EventSystem>()) {
            var eventSystemGameObject = new GameObject("EventSystem");
            eventSystemGameObject.AddComponent<EventSystem>();
            // forceModuleActive keeps the module processing input even when it would not otherwise
            // activate, so touch and mouse UI still work.
            eventSystemGameObject.AddComponent<StandaloneInputModule>().forceModuleActive = true;
        }
    }

}
