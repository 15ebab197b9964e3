/*
 * Shows the environment for the current stage and recycles its tiles as an endless strip. Start
 * turns on one of five environment roots and copies that stage's tiles into a queue.
 * RearrangeTiles sends the front tile to the back, placed one TileWidth past the tile before it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnvManager : MonoBehaviour
{
    public GameObject Env1;
    public GameObject Env2;
    public GameObject Env3;
    public GameObject Env4;
    public GameObject Env5;

    public GameObject[] Env1TilesToPool;
    public GameObject[] Env2TilesToPool;
    public GameObject[] Env3TilesToPool;
    public GameObject[] Env4TilesToPool;
    public GameObject[] Env5TilesToPool;

    /// <summary>
    /// The front entry is the next tile to recycle; the list stays empty when the stage is not 1 to
    /// 5, and RearrangeTiles then throws.
    /// </summary>
    private List<GameObject> PooledTiles;


    void Start()
    {
        PooledTiles = new List<GameObject>();

        if( GameManager.CurrentStage == 1)
        {
            Env1.SetActive(true);
            for(int i=0;i<Env1TilesToPool.Length;i++)
            {
                PooledTiles.Add(Env1TilesToPool[i]);
            }
        }else if( GameManager.CurrentStage == 2)
        {
            Env2.SetActive(true);
            for(int i=0;i<Env2TilesToPool.Length;i++)
            {
                PooledTiles.Add(Env2TilesToPool[i]);
            }
        }else if( GameManager.CurrentStage == 3)
        {
            Env3.SetActive(true);
            for(int i=0;i<Env3TilesToPool.Length;i++)
            {
                PooledTiles.Add(Env3TilesToPool[i]);
            }
        }else if( GameManager.CurrentStage == 4)
        {
            Env4.SetActive(true);
            for(int i=0;i<Env4TilesToPool.Length;i++)
            {
                PooledTiles.Add(Env4TilesToPool[i]);
            }
        }else if( GameManager.CurrentStage == 5)
        {
            Env5.SetActive(true);
            for(int i=0;i<Env5TilesToPool.Length;i++)
            {
                PooledTiles.Add(Env5TilesToPool[i]);
            }
        }
    }

    /// <summary>
    /// Needs at least two tiles. Example: tiles A, B, C at x 0, w, 2w become B, C, A with A at 3w,
    /// and y is always set to 0.
    /// </summary>
    public void RearrangeTiles()
    {
        GameObject tile = PooledTiles[0];
        tile.GetComponent<TileMovement>().OnVariantOffOther();

        // rearrangeorder
        PooledTiles.RemoveAt(0);
        PooledTiles.Add(tile);
        PooledTiles[PooledTiles.Count-1].transform.position = new Vector2(PooledTiles[PooledTiles.Count-2].transform.position.x + TileMovement.TileWidth,0);
    }
}
