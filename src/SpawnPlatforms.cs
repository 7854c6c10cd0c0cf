/*
 * Builds an endless track of level pieces along x. A queue holds the templates to spawn next and
 * starts with first and second. While fewer than activePartsNumber pieces exist, each physics step
 * instantiates the front template at nextPosition. nextPosition then moves on by that piece's
 * length, the next template's length and distanceBetweenParts, and another template is queued.
 * Once the player is far enough past the oldest piece, it is removed, making room for a new one.
 * In global mode the gap grows with distance and the level index rises after enough length has
 * been generated, with that level's transition piece queued first. A non-global spawner repeats
 * the first piece of the first level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SpawnPlatforms : MonoBehaviour
{
    #region Variables

    //Se creeaza structura pentru selectarea prefaburilor
    [Serializable]
    public class LevelManager
    {
        /// <summary>
        /// Pool for random picks within one level; tranzitie is queued once, when the level is
        /// entered.
        /// </summary>
        public Transform[] levelPieces;
        public Transform tranzitie;
    }

    /// <summary>
    /// Starts false, so the first template queued in global mode is level 1's transition rather
    /// than a random piece.
    /// </summary>
    bool transitionBetweenLevelsDone;

    //referinte la prima/ultima piesa generata
    public Transform first, second;

    //evita generarea a mai multe level la mai multe frameuri
    bool levelstarted = false;

    //colecteaza partile ce vor fi active
    List<GameObject> activeParts = new List<GameObject>();

    //Controleaza numerul de piese active
    int activePartCount = 0;

    //locul unde se poate genera piesa urmatoare
    float distance;

    /// <summary>
    /// Only x advances. The value is applied as localPosition after parenting, so it is relative to
    /// this object.
    /// </summary>
    public Vector3 nextPosition;

    //aici se colecteaza toate pieselevel a.i. in mometul in care sunt active sa fie
    Queue<Transform> piecesQueue = new Queue<Transform>();

    //declarari variabile

    bool remove;

    /// <summary>
    /// Starts as the first template itself, not a spawned copy. Until the first deletion, the
    /// player's distance is measured from that template's local position.
    /// </summary>
    Transform firstActive;

    float distanceTraveled;

    public Transform player;

    public LevelManager[] levelManager;

    /// <summary>
    /// Starts at 0, so the first random pick in a level with more than one piece is never index 0.
    /// </summary>
    int lastPrefab;
    #endregion

    #region Level Setings

   public int activePartsNumber; //numarul de piese active in scena 
    public float distanceBetweenParts; //distanta intre piesele generate
    float distGenerated; //dist generata

    /// <summary>
    /// Column into the current level's rows of the speed-change and gap-change tables.
    /// </summary>
    int indexForDistance;
    bool stopChangeDistance;

    

    /// <summary>
    /// 1-based. levelManager is read at currentLevel - 1, but the LevelsSettings tables are read at
    /// currentLevel directly.
    /// </summary>
    int currentLevel = 1;
    
    #endregion

    public bool decorParts;

    //# level spawner for score area
    public bool nonGlobalSpawner;

    SaveController saveController;


    #region Standard Functions
    void Start()
    {
        if (!nonGlobalSpawner)
        {
            saveController = GameController.current.GetSaveController();

            currentLevel = 1;
            stopChangeDistance = false;
            player = LevelController.instance.GetPlayerObject().transform;
        }
        // Each GenerateLevel call dequeues one template, peeks the next and enqueues one more, so
        // two seeds keep the queue at two after every spawn.
        piecesQueue.Enqueue(first);
        piecesQueue.Enqueue(second);
        firstActive = piecesQueue.Peek();
        // FixedUpdate does nothing until the queue is seeded here.
        levelstarted = true;
    }
    #endregion



    #region Level Generator

    //this function incrise the distanceBetweenParts
    void CalculatingNewDistanceBetweenPart(float distance)
    {
        if (!nonGlobalSpawner)
        {
            // For a non-decor spawner both branches do the same thing, so each call advances
            // indexForDistance by one and adds that column's step to the gap, whatever the
            // distance. A decor spawner never changes the gap.
            if (distance >= LevelsSettings.speedChangeDistances[currentLevel, indexForDistance] && distance < LevelsSettings.speedChangeDistances[currentLevel, indexForDistance + 1])
            {

                if (!decorParts) {
                    indexForDistance++;
                    distanceBetweenParts += LevelsSettings.distanceChangeBetweenPlatformsValues[currentLevel,indexForDistance];

                } 

            }
            else if (!decorParts)
            {
                indexForDistance++;
                distanceBetweenParts += LevelsSettings.distanceChangeBetweenPlatformsValues[currentLevel,indexForDistance];
            }

            // With 5 columns this stops at index 4. The range test above reads index + 1, which
            // therefore stays in bounds.
            if (indexForDistance >= LevelsSettings.speedChangeDistances.GetLength(1) - 1)
            {
                stopChangeDistance = true;
            }
        }
    }
    #region Spawn Prefabs

    void GenerateLevel()
    {
        if (!nonGlobalSpawner)
        {
            if (activePartCount < activePartsNumber)
            {
                Transform part = Instantiate(piecesQueue.Dequeue());
                part.transform.parent = gameObject.transform;

                activeParts.Add(part.gameObject);

                if (!stopChangeDistance)
                {
                    CalculatingNewDistanceBetweenPart(nextPosition.x);
                }

                // With a spawned length of 10, a next length of 20 and a gap of 5, nextPosition.x
                // moves on by 35.
                distance = part.GetComponent<PrefabSize>().length +
                            piecesQueue.Peek().GetComponent<PrefabSize>().length +
                            distanceBetweenParts;

                part.localPosition = nextPosition;
                activePartCount++;
                nextPosition.x += distance;

                int previousPrefab = lastPrefab;
                lastPrefab = UnityEngine.Random.Range(0, levelManager[currentLevel - 1].levelPieces.Length);
                // Rerolls until the pick differs from the previous one. With a single piece in the
                // level, the loop is skipped and index 0 repeats.
                while (lastPrefab == previousPrefab && levelManager[currentLevel - 1].levelPieces.Length > 1)
                {
                    lastPrefab = UnityEngine.Random.Range(0, levelManager[currentLevel - 1].levelPieces.Length);
                }
                print(currentLevel);
                // distGenerated grows by the random pick's length in both branches, including when
                // the transition is what gets queued.
                if (transitionBetweenLevelsDone)
                {
                    distGenerated += levelManager[currentLevel - 1].levelPieces[lastPrefab].GetComponent<PrefabSize>().length;
                    piecesQueue.Enqueue(levelManager[currentLevel - 1].levelPieces[lastPrefab]);
                }
                else
                {
                    distGenerated += levelManager[currentLevel - 1].levelPieces[lastPrefab].GetComponent<PrefabSize>().length;
                    piecesQueue.Enqueue(levelManager[currentLevel - 1].tranzitie);

                    transitionBetweenLevelsDone = true;
                }



            }
        }
        else
        {
            if (activePartCount < activePartsNumber)
            {
                Transform part = Instantiate(piecesQueue.Dequeue());
                part.transform.parent = gameObject.transform;

                activeParts.Add(part.gameObject);

               


                distance = part.GetComponent<PrefabSize>().length +
                            piecesQueue.Peek().GetComponent<PrefabSize>().length +
                            distanceBetweenParts;

                part.localPosition = nextPosition;
                activePartCount++;
                nextPosition.x += distance;



                // Non-global mode always queues piece 0 of the first level.
                distGenerated += levelManager[0].levelPieces[0].GetComponent<PrefabSize>().length;
                piecesQueue.Enqueue(levelManager[0].levelPieces[0]);

               
            }

        }

    }

    #endregion

    #region Delete Prefabs


    /// <summary>
    /// The oldest piece leaves the list and the count in every case, so a new one can spawn. An
    /// undestroyable piece stays in the scene but is no longer tracked.
    /// </summary>
    void DeleteLevelPiece()
    {
        if (remove)
        {
            activePartCount--;
            GameObject deleteObj = activeParts[0];
            activeParts.RemoveAt(0);

            if (deleteObj.GetComponent<PrefabSize>().undestroyable == false)
            {
                Destroy(deleteObj);
            }


            // Needs a piece left in the list; with none, this index read throws.
            firstActive = activeParts[0].transform;

            remove = false;
        }
    }

    #endregion

    //This will change the game level
    void ChangeLevel()
    {    if (decorParts)
        {
            // distGenerated is never reset, so each level's threshold is compared with the total
            // since start. Clearing the flag makes the next spawn queue the new level's
            // transition. For example, with a threshold of 500, going past it moves level 1 to 2.
            if (distGenerated > LevelsSettings.levelChangeDistances[currentLevel] && transitionBetweenLevelsDone)
            {
                currentLevel++;
                transitionBetweenLevelsDone = false;
            }
        }
        else
        {
            if (distGenerated > LevelsSettings.levelChangeDistances[currentLevel] && transitionBetweenLevelsDone)
            {
                currentLevel++;
                transitionBetweenLevelsDone = false;
            }
        }
    }
    #endregion





    void FixedUpdate()
    {
        if (levelstarted)
        {
            // Generation and deletion run before the distance check, so a removal flagged in this
            // step happens in the next one, and only one piece goes per step.
            GenerateLevel();

            DeleteLevelPiece();

            if (!nonGlobalSpawner)
            {
                // In non-global mode distanceTraveled stays 0, so pieces are never removed and
                // spawning stops at activePartsNumber.
                distanceTraveled = player.transform.position.x - firstActive.localPosition.x;
            }

            if (decorParts)
            {
                // Decor pieces are kept until 1000 units behind the player, other pieces until
                // 200.
                if (distanceTraveled > 1000)
                {
                    remove = true;
                }
            }
            else
            {
                if (distanceTraveled > 200)
                {
                    remove = true;
                }
            }

            ChangeLevel();
        }

    }


}
