/*
 * On Start, picks one sprite at random for the renderer and remembers its index, so SetBloody can
 * later swap in the bloody sprite at the same position.
 */
using UnityEngine;

public class RandomSprite : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer _spriteRenderer;

    [SerializeField]
    private Sprite[] _sprites;

    /// <summary>
    /// Must match _sprites index for index and be at least as long, because SetBloody reuses the
    /// index chosen in Start.
    /// </summary>
    [SerializeField]
    private Sprite[] _spritesBloody;

    private int _index;

    private void Start()
    {
        _index = Random.Range(0, _sprites.Length);
        _spriteRenderer.sprite = _sprites[_index];
    }

    public void SetBloody()
    {
        _spriteRenderer.sprite = _spritesBloody[_index];
    }
}
