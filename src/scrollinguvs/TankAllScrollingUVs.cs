/*
 * Turns all linked ScrollingUVs components on or off together by setting their enabled flag.
 */
using UnityEngine;

namespace scrollinguvs
{
    public class TankAllScrollingUVs : MonoBehaviour
    {
        [SerializeField]
        private ScrollingUVs[] _uvs;

        public void SetUVsActive(bool isActive)
        {
            for (int i = 0; i < _uvs.Length; i++)
            {
                _uvs[i].enabled = isActive;
            }
        }
    }
}
