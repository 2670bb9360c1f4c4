/*
 * Drives one unit-selection button: it hides or locks the button by player level, shows the unit's
 * price and keeps the selected look matched to CharacterManager's selected unit. OnEnable applies
 * the level gating, and 0.1 s later LateEnable subscribes Refresh to
 * CharacterManager.UnitSelectAction; OnDisable removes that subscription. Start schedules Init
 * after 0.01 s to fill in the price. Pressing the button marks it selected and passes its index to
 * CharacterManager.OnSelectUnit.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ButtonSelectCharacter : MonoBehaviour
{
    [SerializeField]
    private Image _unitSelectSquare;
    [SerializeField]
    private Sprite _squareNormal;
    [SerializeField]
    private Sprite _squareSelected;
    [SerializeField]
    private int index;
    [SerializeField]
    private Text _priceText;
    [SerializeField]
    private int _neededLevel;

    [SerializeField] WeaponContainerUI _weaponContainerUI;
    [SerializeField] Material _materialGrey;
    [SerializeField] Renderer _gunRenderer;

    [SerializeField] Image _unitImage;

    private void OnEnable()
    {
        // Example with _neededLevel 10: levels 0 to 3 hide the button (3 + 6 < 10), levels 4 to 9
        // leave it visible but grey and unclickable, and level 10 or higher leaves it normal.
        if (GameModel.Level + 6 < _neededLevel)
        {
            gameObject.SetActive(false);
        }
        else if (GameModel.Level < _neededLevel)
        {
            GetComponent<Button>().interactable = false;
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].sharedMaterial = _materialGrey;
            }
        }

        // The subscription and first refresh are deferred, so the button does not react to
        // selection changes until LateEnable has run.
        Invoke("LateEnable", 0.1f);
    }

    private void OnDisable()
    {
        // Skips unsubscribing when no CharacterManager instance is present.
        if (CharacterManager.Instance != null)
        {
            CharacterManager.Instance.UnitSelectAction -= Refresh;
        }
    }

    /// <summary>
    /// Without a selection square nothing changes at all. When selected, the square is shown, the
    /// weapon rotates and the unit image is fully opaque; otherwise the square is hidden, the
    /// weapon is still and the image drops to 70% alpha. The image tint only changes when a
    /// _weaponContainerUI is assigned.
    /// </summary>
    private void SetSelected(bool selected)
    {
        if (_unitSelectSquare == null)
        {
            return;
        }

        _unitSelectSquare.gameObject.SetActive(selected);

        if (_weaponContainerUI != null)
        {
            if (selected)
            {
                _weaponContainerUI.StartActionRotate();
                if (_unitImage != null)
                {
                    _unitImage.color = new Color(1, 1, 1, 1);
                }
            }
            else
            {
                _weaponContainerUI.StartActionStill();
                if (_unitImage != null)
                {
                    _unitImage.color = new Color(1, 1, 1, 0.7f);
                }
            }
        }
    }

    private void Refresh()
    {
        // The button counts as selected only when its index equals the manager's SelectedUnit.
        SetSelected(CharacterManager.Instance.SelectedUnit == index);
    }

    private void LateEnable()
    {
        CharacterManager.Instance.UnitSelectAction += Refresh;
        if (GameModel.Level < _neededLevel)
        {
            // A CanvasGroup at 0.2 alpha fades the whole button and its UI children for locked
            // levels, on top of the grey materials set in OnEnable.
            CanvasGroup cg = gameObject.AddComponent<CanvasGroup>();
            try
            {
                cg.alpha = 0.2f;
            }
            catch (Exception e)
            {

            }
        }

        Refresh();
    }

    private void Start()
    {
        Invoke("Init", 0.01f);
    }

    private void Init()
    {
        if (_priceText != null)
        {
            // The shown price is the unit price times GameModel.GoldFakeMultiplier, truncated
            // toward zero: a price of 150 with a multiplier of 1.5 shows "225", and a product of
            // 99.9 shows "99".
            _priceText.text = ((int)(CharacterManager.Instance.GetUnitPrice(index) * GameModel.GoldFakeMultiplier)).ToString();
        }

        Refresh();
    }

    public void DisablePrice()
    {
        _priceText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Marks itself selected at once, before the manager handles the selection.
    /// </summary>
    public void OnPress()
    {
        SetSelected(true);
        CharacterManager.Instance.OnSelectUnit(index);
    }
}
