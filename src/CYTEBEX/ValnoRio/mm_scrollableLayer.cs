/*
 * Parallax backdrop. Every layer registers in a shared static list on Awake, clones tileCount
 * tiles under itself in Start and is removed on destroy. Each UpdateLayers call stores one global
 * scroll position, and each layer scales it by a factor from its depth and lays its tiles in a
 * loop tileCount screen widths long. A tile that wraps from one end of the loop to the other is
 * reshuffled, so content changes off screen.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CYTEBEX.ValnoRio
{
    public class mm_scrollableLayer : MonoBehaviour
    {
        /// <summary>
        /// Static fields are shared by all layers and outlive single instances; OnDestroy keeps the
        /// list from holding destroyed layers.
        /// </summary>
        private static float _globalScrollPos;
        private static List<mm_scrollableLayer> _items = new List<mm_scrollableLayer>();
        private float _currentPos;
        private float _scrollKoef = 1f;
        [SerializeField]
        private ShuffleType shuffleMode;
        [SerializeField]
        private int tileCount = 4;
        [SerializeField]
        private GameObject tileObject;
        [SerializeField]
        private float screenWidth = 1024f;
        private mm_scrollableTile[] _tiles;

        public float CurrentPos
        {
            get
            {
                return this._currentPos;
            }
        }

        public static float GlobalScrollPos
        {
            get
            {
                return _globalScrollPos;
            }
        }

        private void Awake()
        {
            _items.Add(this);
        }

        private void Init()
        {
            // The factor falls with depth: z 0 gives 1, z 50 gives 0.5, z 100 holds the layer
            // still, and negative z scrolls faster.
            this._scrollKoef = 1f - (base.transform.position.z / 100f);

            this._tiles = new mm_scrollableTile[this.tileCount];
            for (int i = 0; i < this.tileCount; i++)
            {
                GameObject tileClone = UnityEngine.Object.Instantiate(this.tileObject);
                mm_scrollableTile component = tileClone.GetComponent<mm_scrollableTile>();

                // Passing false keeps the prefab's local position, rotation and scale under the
                // layer.
                tileClone.transform.SetParent(base.transform, false);

                this._tiles[i] = component;
            }
        }

        private void OnDestroy()
        {
            _items.Remove(this);
            this._tiles = null;
        }

        private void Start()
        {
            this.Init();
        }

        public static void UpdateLayers(float newScrollPos)
        {
            _globalScrollPos = newScrollPos;
            // UpdateLayers can run before a layer's Start; such a layer has no tiles to place yet.
            for (int i = 0; i < _items.Count; i++)
            {
                _items[i].UpdateLayerPos();
            }
        }

        public void UpdateLayerPos()
        {
            // The layer's position is updated even before tiles exist, so CurrentPos stays
            // current.
            this._currentPos = _globalScrollPos * this._scrollKoef;
            if (this._tiles == null) return;
            for (int i = 0; i < this._tiles.Length; i++)
            {
                mm_scrollableTile tile = this._tiles[i];
                // Wraps each tile into 0..tileCount; with 4 tiles and position -2.3, tile 0 gets
                // -2.3 - (-1 * 4) = 1.7 and sits at (1.7 - 2) * 1024 = -307.2.
                float x = this._currentPos + i;
                float wraps = Mathf.Floor(x / this.tileCount);
                x -= wraps * this.tileCount;
                Vector3 localPosition = tile.transform.localPosition;
                float previousX = localPosition.x;
                localPosition.x = (x - 2f) * this.screenWidth;
                tile.transform.localPosition = localPosition;
                // A normal step moves a tile far less than two screen widths, so a larger jump
                // only happens when it wraps around the loop.
                if (Mathf.Abs(previousX - localPosition.x) > (this.screenWidth * 2f))
                {
                    tile.Shuffle();
                }
            }
        }

        private enum ShuffleType
        {
            ByProgress,
            RandomAlways,
            RandomAtStart
        }
    }
}
