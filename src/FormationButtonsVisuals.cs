/*
 * Builds a grid of formation buttons around this object 0.15 s after start and then serves as the
 * static Instance that buttons report clicks to. A click passes the button's transform to
 * CharacterManager.SpawnCharacter. HideButtons deactivates the whole grid, and RestartButtons
 * reactivates buttons that were deactivated one by one.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormationButtonsVisuals : MonoBehaviour
{
    public static FormationButtonsVisuals Instance;
    [SerializeField] CharacterManager _characterManager;

    public List<GameObject> Buttons;

    int _buttonsX = 30;
    int _buttonsZ = 20;
    int buttonSpacing = 12;

    void Start()
    {
        // Instance is set only in LateInit, so FormationButtonsVisuals.Instance stays null for the
        // first 0.15 s.
        Invoke("LateInit", 0.15f); //delay init
    }

    private void LateInit()
    {
        Instance = this;
        int xMax = _buttonsX / 2;
        int zMax = _buttonsZ / 2;
        Buttons = new List<GameObject>();
        // With 30 by 20 buttons, x runs from -15 to 14 and z from -10 to 9, giving 600 buttons
        // spaced 12 units apart. That spans -180 to 168 on x and -120 to 108 on z from this
        // object.
        for (int x = -xMax; x < xMax; x++)
        {
            for (int z = -zMax; z < zMax; z++)
            {
                 CreateButton(x, z);
            }
        }
    }

    private void CreateButton(int x, int z)
    {
        Vector3 pos = transform.position;
        pos.x += x * buttonSpacing;
        pos.z += z * buttonSpacing;
        GameObject buttonGameObject = GameFactory.CreateGameObject("Game/FormationButton", pos, Quaternion.identity);
        FormationButton button = buttonGameObject.GetComponent<FormationButton>();
        button.Init(x, z);
        Buttons.Add(buttonGameObject);

        // Setting the parent keeps the world position, and it means HideButtons, by deactivating
        // this object, hides every button.
        button.transform.parent = this.transform; //attach to parent
    }

    void Update()
    {
    }

    public void RestartButtons()
    {
        // Destroyed buttons are skipped by the null check; reactivated buttons stay hidden while
        // this object itself is inactive.
        for (int i = 0; i < Buttons.Count; i++)
        {
            if (Buttons[i] != null)
            {
                Buttons[i].SetActive(true);
            }
        }
    }

    public void OnPressButton(Transform buttonPosition)
    {
        _characterManager.SpawnCharacter(buttonPosition);
    }

    public void HideButtons()
    {
        this.gameObject.SetActive(false);
    }
}
