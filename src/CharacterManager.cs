/*
 * Trains and deploys the player's units. Gold is spent when a unit type is queued, and the queue's
 * head counts down its troop's build time before spawning at the player gate. buildQueue holds
 * indexes into troops, and two lists built alongside the buttons share those same indexes.
 * _characterBuildAction switches between an idle no-op and a countdown step, and
 * NextCharacterBuildStart is the only place that starts the countdown. selectedUnit is shared
 * state: the parameterless SpawnCharacter reads it, so the countdown sets it to the queue head
 * while spawning and then gives the player's selection back. The class also toggles selection
 * mode, flashes a gold warning and shows added gold.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using VacuumShaders;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;

public class CharacterManager : MonoBehaviour
{
    public GUIStyle rectangleStyle;

    public Texture2D cursorTexture;
    public Texture2D cursorTexture1;

    public bool highlightSelectedButton;
    public Color buttonHighlight;
    public Button button;

    public ParticleSystem newUnitEffect;

    public float bombLoadingSpeed;
    public float BombRange;
    public GameObject bombExplosion;


    [Space(10)]
    public List<Troop> troops;
    /// <summary>
    /// Troop indexes waiting to be built, in order. Element 0 is the one currently counting down,
    /// and a type can appear several times.
    /// </summary>
    public List<int> buildQueue;

    /// <summary>
    /// One slider per unit type, added in button order so that index i matches troops[i].
    /// </summary>
    public List<Slider> characterBuildSliders;
    /// <summary>
    /// Filled alongside characterBuildSliders, so index i is the queue badge on troop i's button.
    /// </summary>
    public List<buttonStats> characterButtonStatsList;

    public static Vector3 clickedPos;
    public static GameObject target;

    private Vector2 mouseDownPos;
    private Vector2 mouseLastPos;

    private bool visible;
    private bool isDown;

    private GameObject[] knights;
    /// <summary>
    /// Troop index used by both SpawnCharacter overloads and by the gold check when queueing.
    /// </summary>
    private int selectedUnit;
    private GameObject goldText;
    private GameObject goldWarning;
    private GameObject addedGoldText;
    private GameObject characterList;
    private GameObject characterParent;
    private GameObject selectButton;

    private GameObject bombLoadingBar;
    private GameObject bombButton;

    private GameObject bombRange;

    private float bombProgress;
    private bool isPlacingBomb;

    public static Boolean selectionMode;

    /// <summary>
    /// Holds ActionNoBuild while idle and ActionBuildCharacter while the queue head is counting
    /// down. AddCharacterToBuildQueue compares it with ActionNoBuild to decide whether to start a
    /// build.
    /// </summary>
    private System.Action _characterBuildAction;
    public static CharacterManager Instance;

    public delegate void SelectAction();
    public SelectAction UnitSelectAction;

    private float _currentCharacterBuildTimeRemaining;
    private float _currentCharacterBuildTimeMax;
    private int _currentCharacterBuildIndex;
    /// <summary>
    /// Last amount passed to AddGold, read by AddedGoldText when it runs.
    /// </summary>
    private int amountAdded;

    public void OnUnitSelectInvoke()
    {
        if (UnitSelectAction != null)
        {
            UnitSelectAction();
        }
    }


    private void Awake()
    {
        // Empty root object that every unit spawned at the gate is parented under.
        characterParent = new GameObject("Characters");
        selectButton = GameObject.Find("Character selection button");
    }

    public int SelectedUnit
    {
        get { return selectedUnit;}
    }


    public void OnSelectUnit(int index)
    {
        selectedUnit = index;
        OnUnitSelectInvoke();
    }



    // Use this for initialization
    void Start()
    {
        GameModel.OnPlayerSelectDefenseInvoke();
        Instance = this;
        
        // Fresh lists here discard anything assigned in the Inspector, so queue and button lists
        // always start empty.
        buildQueue = new List<int>();
        characterBuildSliders = new List<Slider>();
        characterButtonStatsList = new List<buttonStats>();
        _characterBuildAction = ActionNoBuild;

        Cursor.SetCursor(cursorTexture, Vector2.zero, CursorMode.Auto);

        characterList = GameObject.Find("Character buttons");
        addCharacterButtons();

        goldText = GameObject.Find("gold text");
        addedGoldText = GameObject.Find("added gold text");
        goldWarning = GameObject.Find("gold warning");
        // GameObject.Find only returns active objects, so the warning must be found while active
        // and is hidden only afterwards.
        goldWarning.SetActive(false);

        bombLoadingBar = GameObject.Find("Loading bar");
        bombButton = GameObject.Find("Bomb button");
        bombRange = GameObject.Find("Bomb range");
        // Marker of the clicked point: found while active, like the warning, then hidden.
        target = GameObject.Find("target");
        target.SetActive(false);

        isPlacingBomb = false; 
        OnSelectUnit(38);
    }

    public int GetUnitPrice(int index)
    {
        return troops[index].troopCosts;
    }

    void SelectUnit1()
    {

    }



    void Update()
    {
        _characterBuildAction();
    }


    /// <summary>
    /// Button handler: it updates the highlight, makes the clicked type the selection and then
    /// tries to queue it. Setting selectedUnit before queueing makes the gold check in
    /// AddCharacterToBuildQueue use this unit's price.
    /// </summary>
    public void selectUnit(int unit)
    {
        if (highlightSelectedButton)
        {
            // Disable highlight on all buttons
            for (int i = 0; i < GameModel.LocationInfo.PlayerAvailableUnitTypes; i++)
            {
                troops[i].button.GetComponent<Outline>().enabled = false;
            }

            // Enable highlight on the selected button
            EventSystem.current.currentSelectedGameObject.GetComponent<Outline>().enabled = true;
        }

        selectedUnit = unit;

        AddCharacterToBuildQueue(unit);

        OnUnitSelectInvoke();
    }

    public float CurrentBuildProgress
    {
        // Fraction of the current build that is done. For example, a buildTime of 4 with 1 second
        // remaining gives 1 - 1/4 = 0.75.
        get { return (1.0f - (_currentCharacterBuildTimeRemaining / _currentCharacterBuildTimeMax)); }
    }


    /// <summary>
    /// Charges gold up front and appends the type to the queue. A build starts only if nothing is
    /// being built; otherwise the unit waits behind the others.
    /// </summary>
    public void AddCharacterToBuildQueue(int characterIndex)
    {
        // Tutorial counters are raised before the gold check, so a click with too little gold
        // still counts.
        if (GameModel.CurrentLocationIndex == 0 && GameModel.Level == 0)
        {
            if (characterIndex == 0)
                TutorialController.TrainedGoldMiners++;
            else if (characterIndex == 1)
                TutorialController.TrainedSoldiers++;
        }

        GameSounds.Instance.PlayButtonSound();


        if (GameModel.Gold < troops[selectedUnit].troopCosts)
        {
            StartCoroutine(GoldWarning());
        }
        else
        {
            GameModel.Gold -= troops[selectedUnit].troopCosts;

            buildQueue.Add(characterIndex);

            if(_characterBuildAction == ActionNoBuild)
            {
                NextCharacterBuildStart();
            }
            
            UpdateBuildQueueVisuals();

            UpdateCharacterButtonsGrey();
        }

    }



    /// <summary>
    /// Each call subtracts Time.deltaTime from the remaining time. On expiry it spawns the head,
    /// dequeues it, and then either starts the next entry or goes idle.
    /// </summary>
    private void ActionBuildCharacter()
    {
        _currentCharacterBuildTimeRemaining -= Time.deltaTime;

        if(_currentCharacterBuildTimeRemaining < 0)
        {
            
            // SpawnCharacter reads selectedUnit, so the head's type is copied there first, and the
            // player's selection is put back afterwards for the next placement on the grid.
            int playerSelectedUnit = selectedUnit;
            selectedUnit = buildQueue[0];


            SpawnCharacter();
            selectedUnit = playerSelectedUnit;

            // The entry is removed even when SpawnCharacter returns early on game over, so that
            // gold is not returned.
            buildQueue.RemoveAt(0);

            if(buildQueue.Count > 0)
            {
                NextCharacterBuildStart();
            }
            else
            {
                _characterBuildAction = ActionNoBuild;
            }

            UpdateBuildQueueVisuals();

            UpdateCharacterButtonsGrey();
        }
    }

    private void ActionNoBuild()
    {

    }

    /// <summary>
    /// Requires a non-empty queue. It loads the head's buildTime as both the remaining and maximum
    /// time, then shows only that type's slider.
    /// </summary>
    private void NextCharacterBuildStart()
    {
        _currentCharacterBuildIndex = buildQueue[0];
        _currentCharacterBuildTimeRemaining = troops[_currentCharacterBuildIndex].buildTime;
        _currentCharacterBuildTimeMax = troops[_currentCharacterBuildIndex].buildTime;
        
        _characterBuildAction = ActionBuildCharacter;

        // deactivate all sliders except the current one
        for(int i=0;i<characterBuildSliders.Count;i++)
        {
            characterBuildSliders[i].gameObject.SetActive(false);
        }

        characterBuildSliders[_currentCharacterBuildIndex].gameObject.SetActive(true);
        UpdateBuildQueueVisuals();
    }


    /// <summary>
    /// Spawns troops[selectedUnit] at the player gate. Sound choice: 0 passes 1.2, 4 passes 0.7, 6
    /// and 7 use their own sounds, and everything else passes 1.0.
    /// </summary>
    public void SpawnCharacter()
    {
        if (Manager.gameOver)
        {
            return;
        }


        if(!Manager.victory)
        {
            if ( selectedUnit == 0)
            {
                GameSounds.Instance.PlaySoldierReadySound(1.2f);
            }
            else if (selectedUnit == 6)
            {
                GameSounds.Instance.PlayRobotReadySound();
            }
            else if (selectedUnit == 7)
            {
                GameSounds.Instance.PlayWizardReadySound();
            }
            else if (selectedUnit == 4)
            {
                GameSounds.Instance.PlaySoldierReadySound(0.7f);
            }
            else
            {
                GameSounds.Instance.PlaySoldierReadySound(1.0f);
            }
        }



        GameObject newTroop = GameObject.Instantiate(troops[selectedUnit].deployableTroops, PlayerCastleVisuals.Instance.GatePosPlayer.position, troops[selectedUnit].deployableTroops.transform.rotation);

        ParticleSystem spawnParticle = GameObject.Instantiate(newUnitEffect, PlayerCastleVisuals.Instance.GatePosPlayer.position, Quaternion.identity);

        newTroop.transform.parent = characterParent.transform;

        // Gate units are enlarged uniformly: index 9 by 1.7, all others by 2.
        float sizeFactor = 2.0f;
        if (selectedUnit == 9)
            sizeFactor = 1.7f;
        newTroop.transform.localScale = new Vector3(newTroop.transform.localScale.x * sizeFactor, newTroop.transform.localScale.y * sizeFactor, newTroop.transform.localScale.z * sizeFactor);
        
        // Hides the slider of the build that just finished. NextCharacterBuildStart re-shows the
        // next one afterwards.
        characterBuildSliders[_currentCharacterBuildIndex].gameObject.SetActive(false);
        
        GameModel.AddPlayerTroop(newTroop.transform);
    }


    /// <summary>
    /// Direct placement at a given point. Unlike the queue, it checks and charges gold at spawn
    /// time and has no build delay.
    /// </summary>
    public void SpawnCharacter(Transform spawnPos)
    {
        if (Manager.gameOver)
        {
            return;
        }



        if (troops[selectedUnit].troopCosts <= GameModel.Gold)
        {
            if (!Manager.victory)
            {
                GameSounds.Instance.PlaySoldierReadySound(0.7f + UnityEngine.Random.value * 0.2f);
            }


            
            Debug.Log("CharacterManager spawn unit " + selectedUnit.ToString());

            GameObject newTroop = GameObject.Instantiate(troops[selectedUnit].deployableTroops, spawnPos.position, troops[selectedUnit].deployableTroops.transform.rotation);

            ParticleSystem spawnParticle = GameObject.Instantiate(newUnitEffect, spawnPos.position, Quaternion.identity);
            
            // Random scale between 0.9 and 1.1. For example, a Random.value of 0.75 gives 1 +
            // (0.15 - 0.1) = 1.05. Tanks keep their prefab scale.
            float scaleFactor = 1.0f + ((UnityEngine.Random.value * 0.2f) - 0.1f);

            if(!newTroop.GetComponent<BaseCharacter>().IsTank)
                newTroop.transform.localScale = new Vector3(newTroop.transform.localScale.x * scaleFactor, newTroop.transform.localScale.y * scaleFactor, newTroop.transform.localScale.z * scaleFactor);

            // Overrides the prefab rotation passed to Instantiate, so every unit placed this way
            // faces yaw 90.
            newTroop.transform.eulerAngles = new Vector3(0.0f, 90.0f, 0.0f);

            GameModel.AddPlayerTroop(newTroop.transform);

            GameModel.Gold -= troops[selectedUnit].troopCosts;

            spawnPos.gameObject.SetActive(false);

            // Layer 2 is Unity's built-in Ignore Raycast layer, so raycasts skip the new unit.
            newTroop.layer = 2;
        }
        else
        {
            StartCoroutine(GoldWarning());
        }

    }








    /// <summary>
    /// Each call flips selectionMode. Turning it on selects every knight, recolours the button red,
    /// swaps the cursor and, if a Mobile object exists, leaves deploy mode and stops camera control. Turning it off
    /// undoes this and clears every knight's selected flag.
    /// </summary>
    public void selectCharacters()
    {
        selectionMode = !selectionMode;
        knights = GameModel.PlayerAllUnits.FindAll(unit => unit != null && unit.GetComponent<Character>() != null).ToArray();

        if (selectionMode)
        {
            foreach (GameObject knight in knights)
            {
                knight.GetComponent<Character>().selected = true;
            }
            selectButton.GetComponent<Image>().color = Color.red;
            Cursor.SetCursor(cursorTexture1, Vector2.zero, CursorMode.Auto);

            if (GameObject.Find("Mobile"))
            {
                if (Mobile.deployMode)
                {
                    GameObject.Find("Mobile").GetComponent<Mobile>().toggleDeployMode();
                }
                Mobile.camEnabled = false;
            }
        }
        else
        {
            selectButton.GetComponent<Image>().color = Color.white;
            Cursor.SetCursor(cursorTexture, Vector2.zero, CursorMode.Auto);

            foreach (GameObject knight in knights)
            {
                if (knight != null)
                {
                    knight.GetComponent<Character>().selected = false;
                }
            }

            target.SetActive(false);

            if (GameObject.Find("Mobile"))
            {
                Mobile.camEnabled = true;
            }
        }
    }

    IEnumerator GoldWarning()
    {
        // Does nothing while the warning is already showing, so repeated clicks don't stack
        // timers. Each warning lasts 2 seconds.
        if (!goldWarning.activeSelf)
        {
            goldWarning.SetActive(true);
            yield return new WaitForSeconds(2);
            goldWarning.SetActive(false);
        }
        

    }

    /// <summary>
    /// Builds one button per available unit type, in troops order. The two parallel lists and
    /// troops[i].button are filled at the same index i.
    /// </summary>
    private void addCharacterButtons()
    {

        for (int i = 0; i < GameModel.LocationInfo.PlayerAvailableUnitTypes; i++)
        {
            // create a new button
            Button newButton = Instantiate(button);

            // position and configure the new button
            RectTransform buttonRect = newButton.GetComponent<RectTransform>();
            buttonRect.SetParent(characterList.transform, false);

            newButton.GetComponent<Outline>().effectColor = buttonHighlight;

            newButton.gameObject.GetComponent<Image>().sprite = troops[i].buttonImage;



            if (i == 0 && highlightSelectedButton)
            {
                newButton.GetComponent<Outline>().enabled = true;
            }
            else
            {
                newButton.GetComponent<Outline>().enabled = false;
            }
            // add command to button and name after character
            newButton.transform.name = "" + i;
            // The listener parses the index back from the button's name rather than capturing i. A
            // for-loop variable is shared by all lambdas, so capturing it would give every button
            // the final value.
            newButton.GetComponent<Button>().onClick.AddListener(() => selectUnit(int.Parse(newButton.transform.name)));
            // add button reference to character button list


            characterBuildSliders.Add(newButton.GetComponentInChildren<Slider>());
            characterButtonStatsList.Add(newButton.GetComponentInChildren<buttonStats>());

            characterButtonStatsList[i].BuildQueueVisuals.SetActive(false);

            characterBuildSliders[i].gameObject.SetActive(false);

            newButton.GetComponentInChildren<Text>().text = ((int)(troops[i].troopCosts * GameModel.GoldFakeMultiplier)).ToString();

            troops[i].button = newButton;


        }
    }

    public void placeBomb()
    {
        isPlacingBomb = true;
    }

    /// <summary>
    /// Adds gold and re-evaluates which buttons look affordable. The pop-up is optional.
    /// </summary>
    public void AddGold(int amount, bool showNotification)
    {
        
        GameModel.Gold += amount;
        UpdateCharacterButtonsGrey();

        amountAdded = amount;
        if(showNotification)
            StartCoroutine(AddedGoldText());
    }

    IEnumerator AddedGoldText()
    {
        // Reads amountAdded when the coroutine starts and shows it, in the gold text's units, for 0.7 seconds.
        addedGoldText.GetComponent<Text>().text = "+" + (int)(amountAdded * GameModel.GoldFakeMultiplier);
        addedGoldText.SetActive(true);

        yield return new WaitForSeconds(0.7f);

        addedGoldText.SetActive(false);
    }

    /// <summary>
    /// A button stays white if its troop is affordable or already queued. For example, with 50
    /// gold, a cost-80 type not in the queue turns grey (0.7), but it stays white if queued.
    /// </summary>
    private void UpdateCharacterButtonsGrey()
    {
        for (int i = 0; i < GameModel.LocationInfo.PlayerAvailableUnitTypes; i++)
        {
            if(troops[i].troopCosts <= GameModel.Gold || buildQueue.Contains(i))
            {
                troops[i].button.gameObject.GetComponent<Image>().color = Color.white;
            }
            else
            {
                troops[i].button.gameObject.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f, 1.0f);
            }
        }
    }

    /// <summary>
    /// Shows each type's badge only while it is queued, with its count. For example, a queue of [1,
    /// 0, 1] sets button 1's text to "2" and button 0's to "1".
    /// </summary>
    private void UpdateBuildQueueVisuals()
    {
        for (int i = 0; i < GameModel.LocationInfo.PlayerAvailableUnitTypes; i++)
        {
            bool queued = buildQueue.Contains(i);

            characterButtonStatsList[i].BuildQueueVisuals.SetActive(queued);

            if(queued)
            {
                int queueCount = 0;
                for(int j = 0; j < buildQueue.Count; j++)
                {
                    if(buildQueue[j] == i)
                    {
                        queueCount++;
                    }
                }

                characterButtonStatsList[i].BuildQueueText.text = queueCount.ToString();
            }
        }
    }
}

/// <summary>
/// Serializable so the list can be edited in the Inspector. button is hidden there because
/// addCharacterButtons assigns it at runtime.
/// </summary>
[Serializable]
public class Troop
{
    public GameObject deployableTroops;
    public int troopCosts;
    public Sprite buttonImage;

    [HideInInspector]
    public Button button;

    /// <summary>
    /// Seconds of countdown. NextCharacterBuildStart copies it into both the remaining and maximum
    /// build time.
    /// </summary>
    public float buildTime; 
}
