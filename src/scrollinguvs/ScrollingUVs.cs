/*
 * Scrolls the main texture of its renderer's material by _speed per second while it is enabled
 * (the tank classes switch it on while they drive).
 */
using UnityEngine;

namespace scrollinguvs
{
    public class ScrollingUVs : MonoBehaviour
    {
        [SerializeField]
        private Vector2 _speed = new Vector2(0f, 1f);

        private Renderer _renderer;

        void Start()
        {
            _renderer = GetComponent<Renderer>();
        }

        void Update()
        {
            _renderer.material.mainTextureOffset += _speed * Time.deltaTime;
        }
    }
}
