/*
 * Awake stores the latest instance in a static field; ShowObjectivePanel writes the objective
 * text, then activates the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectivePanelController : MonoBehaviour
{
    public static ObjectivePanelController instance;

    public GameObject ObjectivePanel;
    public Text ObjectiveText;

    void Awake()
    {
        instance = this;
    }

    public void ShowObjectivePanel(string objective)
    {
        ObjectiveText.text = objective;
        ObjectivePanel.SetActive(true);
    }
}
