/*
 * Each frame, raises the sprite's sorting order by its whole x position, so sprites further right
 * draw on top.
 */
using UnityEngine;

public class SortingOrderScript : MonoBehaviour
{
    public int sortingOrder;

    private SpriteRenderer sprite;

    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        if (sprite)
        {
            // The cast truncates toward zero: base 10 at x 3.7 gives 13, and at x -0.5 gives 10.
            sprite.sortingOrder = sortingOrder + (int)(transform.position.x);
        }
    }
}
