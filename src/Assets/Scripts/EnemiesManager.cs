/*
 * Spawns enemies from the right side of the screen once per second, picking which numbered prefab
 * to load from a range set by the current stage and level. Start launches the InsEnemy coroutine
 * first and then chooses the range. It passes the range through MinMaxEnemiesInclude into the two
 * limit fields, which the coroutine reads on every pass. Because StartCoroutine runs the coroutine
 * up to its first wait, the first enemy is drawn from the default limits and is always Enemy1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemiesManager : MonoBehaviour
{

    /// <summary>
    /// Inclusive lower and exclusive upper bound of the prefab number; the defaults stay in effect
    /// when no stage or level branch below matches, giving only Enemy1.
    /// </summary>
    private int MinLimit = 1;
    private int MaxLimit = 2;

    private void Start()
    {
        StartCoroutine("InsEnemy");

        // Stages 1 to 5 each split levels into bands of two; a level above 10 or any other stage
        // keeps the defaults.
        if(  GameManager.CurrentStage == 1)
        {
            if(  GameManager.CurrentStageLevel <= 2)
            {
                 MinMaxEnemiesInclude( 1 , 2);
            }else if(  GameManager.CurrentStageLevel <= 4)
            {
                 MinMaxEnemiesInclude( 1 , 3);
            }else if(  GameManager.CurrentStageLevel <= 6)
            {
                 MinMaxEnemiesInclude( 2 , 4);
            }else if(  GameManager.CurrentStageLevel <= 8)
            {
                 MinMaxEnemiesInclude( 2 , 5);
            }else if(  GameManager.CurrentStageLevel <= 10)
            {
                 MinMaxEnemiesInclude( 3 , 6);
            }
        }else if( GameManager.CurrentStage == 2)
        {
            if(  GameManager.CurrentStageLevel <= 2)
            {
                 MinMaxEnemiesInclude( 2 , 5);
            }else if(  GameManager.CurrentStageLevel <= 4)
            {
                 MinMaxEnemiesInclude( 3 , 6);
            }else if(  GameManager.CurrentStageLevel <= 6)
            {
                 MinMaxEnemiesInclude( 3 , 7);
            }else if(  GameManager.CurrentStageLevel <= 8)
            {
                 MinMaxEnemiesInclude( 4 , 8);
            }else if(  GameManager.CurrentStageLevel <= 10)
            {
                 MinMaxEnemiesInclude( 5 , 9);
            }
        }else if( GameManager.CurrentStage == 3)
        {
            if(  GameManager.CurrentStageLevel <= 2)
            {
                 MinMaxEnemiesInclude( 4 , 9);
            }else if(  GameManager.CurrentStageLevel <= 4)
            {
                 MinMaxEnemiesInclude( 5 , 10);
            }else if(  GameManager.CurrentStageLevel <= 6)
            {
                 MinMaxEnemiesInclude( 6 , 11);
            }else if(  GameManager.CurrentStageLevel <= 8)
            {
                 MinMaxEnemiesInclude( 7 , 12);
            }else if(  GameManager.CurrentStageLevel <= 10)
            {
                 MinMaxEnemiesInclude( 8 , 13);
            }
        }else if( GameManager.CurrentStage == 4)
        {
            if(  GameManager.CurrentStageLevel <= 2)
            {
                 MinMaxEnemiesInclude( 8 , 13);
            }else if(  GameManager.CurrentStageLevel <= 4)
            {
                 MinMaxEnemiesInclude( 9 , 14);
            }else if(  GameManager.CurrentStageLevel <= 6)
            {
                 MinMaxEnemiesInclude( 9 , 14);
            }else if(  GameManager.CurrentStageLevel <= 8)
            {
                 MinMaxEnemiesInclude( 10 , 15);
            }else if(  GameManager.CurrentStageLevel <= 10)
            {
                 MinMaxEnemiesInclude( 10 , 15);
            }
        }else if( GameManager.CurrentStage == 5)
        {
            if(  GameManager.CurrentStageLevel <= 2)
            {
                 MinMaxEnemiesInclude( 10 , 15);
            }else if(  GameManager.CurrentStageLevel <= 4)
            {
                 MinMaxEnemiesInclude( 11 , 16);
            }else if(  GameManager.CurrentStageLevel <= 6)
            {
                 MinMaxEnemiesInclude( 12 , 17);
            }else if(  GameManager.CurrentStageLevel <= 8)
            {
                 MinMaxEnemiesInclude( 12 , 18);
            }else if(  GameManager.CurrentStageLevel <= 10)
            {
                 MinMaxEnemiesInclude( 12 , 19);
            }
        }
                
    }

     /// <summary>
     /// Stores max+1 so MaxLimit is exclusive; InsEnemy subtracts one again to get the top prefab
     /// number.
     /// </summary>
     void MinMaxEnemiesInclude(int min , int max)
    {
        MinLimit = min;
        MaxLimit = max+1;
    }

    IEnumerator InsEnemy()
    {
        while(true)
        {
            float r = Random.value;
            int number;
            // About 30% of spawns use the top number; the rest come from Random.Range(int, int),
            // whose upper end is exclusive, so they fall in min..max-1. Example: stage 1 level 3
            // sets 1 and 4, giving Enemy3 at 30% and Enemy1 or Enemy2 otherwise.
            if( r < 0.3f)
            {
                number = MaxLimit-1;
            }else
            {
                number = Random.Range( MinLimit , MaxLimit-1);
            }
            // Loads the prefab by name each time and places it at a random x from 13.5 to 16 and y
            // from -5 to 5.
            Instantiate( Resources.Load("Enemy"+number) , new Vector2( Random.Range( 13.5f , 16f),Random.Range( -5f , 5f)) , Quaternion.identity);
            yield return new WaitForSeconds(1f);
        }
    }
}
