/*
 * Builds twenty inactive trigger wave objects once, under one parent named "pool", and reuses
 * them. CreateWave places and shows the first inactive one, so a wave becomes free again only once
 * it is deactivated.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WaveManager
{
    private List<GameObject> pool;
    private const int poolAmount = 20;

    #region Constructor

    public WaveManager()
    {
        var poolObject  = new GameObject("pool");
        pool            = new List<GameObject>();
        for (var i = 0; i < poolAmount; i++)
        {
            // Each wave gets its WaveController and SpriteRenderer at creation and is named by its
            // pool index.
            var wave                = new GameObject(i.ToString(), new System.Type[] { typeof(WaveController), typeof(SpriteRenderer) });
            var waveCollider        = wave.AddComponent<CapsuleCollider2D>();
            waveCollider.isTrigger  = true;
            // The trigger capsule sits 2.1 units left of the wave's origin.
            waveCollider.offset     = new Vector2(-2.1f, 0);
            waveCollider.size       = new Vector2(4, 4);
            wave.transform.SetParent(poolObject.transform);
            wave.SetActive(false);
            pool.Add(wave);
        }
    }

    #endregion

    #region Methods

    #region Behaviour

    public void CreateWave(Vector2 position, Quaternion rotation)
    {
        for (var i = 0; i < poolAmount; i++)
        {
            var currentWave = pool[i];
            if (!currentWave.activeInHierarchy)
            {
                currentWave.transform.localPosition = position;
                currentWave.transform.localRotation = rotation;
                currentWave.transform.localScale    = new Vector2(0.1f, 0.1f);
                currentWave.SetActive(true);
                // Stop at the first free wave; if all twenty are active, the call does nothing.
                return;
            }
        }
    }

    #endregion

    #endregion
}
