/*
 * On Start, uses the enemy house sprite stored in GameModel if one is set; otherwise the sprite
 * set in the editor stays.
 */
using UnityEngine;

public class SetEnemyHouseGameImage : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer _spriteRenderer;

    private void Start()
    {
        if (GameModel.EnemyHouseSprite != null)
        {
            _spriteRenderer.sprite = GameModel.EnemyHouseSprite;
        }
    }

    private void Update()
    {
    }
}
