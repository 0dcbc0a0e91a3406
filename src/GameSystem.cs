/*
 * Singleton that owns the player, camera and game state. It builds a level as a vertical column of
 * tiles and shows or hides those tiles as the player climbs. Init links the player, camera and
 * state, and runs from Awake or from the first Instance access. Loading sets up the game, then
 * spawns a start piece and a number of tiles spaced mapDistance apart, giving each tile its easy
 * or hard variant. gos holds every spawned piece in height order, and indexTileRun marks the
 * lowest piece still shown; Update advances it and Restart sets it back to zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameSystem : MonoBehaviour {
    [SerializeField] private UIGameplay uiGamePlay;

    #region Instance

    private static GameSystem instance;
    /// <summary>
    /// Falls back to a scene search when accessed before Awake, so static calls made from other
    /// Start methods still find and initialise it.
    /// </summary>
    public static GameSystem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<GameSystem>();
                instance.Init();
            }
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            instance.Init();
        }
    }
    #endregion

    [SerializeField] private string[] resourceMaps;
    private TileMap currentMap;
    [SerializeField] private GameObject[] startPrefabs;
    [SerializeField] private GameObject[] tileTemplates;
    [SerializeField] private GameObject[] superEasyTiles;
    [SerializeField] private GameState state; // State game
    int indexTileRun = 0;

    #region Properties
    /// <summary>
    /// sizeUnload is how far below the player a tile must fall before it is hidden; mapDistance is
    /// the vertical gap between tiles.
    /// </summary>
    private float sizeUnload = 30;
    private float mapDistance = 25.6f;

    public static GameState State
    {
        get
        {
            return Instance.state;
        }
    }


    [SerializeField] private GameCamera cam;
    public static GameCamera Cam
    {
        get
        {
            return Instance.cam;
        }
    }

    [SerializeField] private GamePlayer player;
    public static GamePlayer Player
    {
        get
        {
            return Instance.player;
        }
    }
    #endregion

    // Init singleton
    // Init gameplay
    private void Init()
    {
        player.Init();
        cam.Init();
        state.Init();
    }

    // Load map in resouce
    public static void LoadMap(int level)
    {
        Instance._LoadMap(level);
    }

    List<GameObject> gos = new List<GameObject>();
    private void _LoadMap(int level)
    {
        // Setup play map
        state.SetupGame();

        #region New
        // Tạo điểm bắt đầu khi chưa làm thêm level

        GameObject go = Instantiate<GameObject>(startPrefabs[level < startPrefabs.Length ? level: startPrefabs.Length -1]);
        // The start piece is picked by level, clamped to the last start prefab, and placed at the
        // origin.
        Vector3 startPosition = Vector3.zero;
        go.transform.position = startPosition;

        // Enough tiles for about 60 + 30 * level seconds of running, plus two. At level 0 with
        // speed 5, one tile takes 5.12 seconds, 60 / 5.12 truncates to 11, and 13 tiles are made.
        int nTotalTile = (int)((60 + level * 30) / (mapDistance / player.Speed)) + 2;
        List<GameObject> pool = new List<GameObject>(tileTemplates);

        GameObject goSpawnRan;
        GameObject tileParent = new GameObject("_Map_");
        go.transform.SetParent(tileParent.transform);
        gos.Add(go);
        
        int nTotalHardTile = 0;
        indexTileRun = 0;

        // A level choice of 1, or unblocked play, draws the super-easy tiles first and shows the
        // easy variant of every tile.
        if (GameConst.dataGame.iLevelChoose == 1 || (!GameConst.dataGame.isLevelBlock))
        {
            pool = new List<GameObject>(superEasyTiles);

            for (int i = 0; i < nTotalTile; i++)
            {
                // An empty pool is refilled with all templates, so no tile repeats until every
                // tile in the pool has been used.
                if(pool.Count == 0)
                {
                    pool.AddRange(tileTemplates);
                }    
                goSpawnRan = pool[Random.Range(0, pool.Count)];
                pool.Remove(goSpawnRan);
                go = Instantiate<GameObject>(goSpawnRan);

                startPosition.y += mapDistance;
                go.transform.position = startPosition;
                go.transform.SetParent(tileParent.transform);
                go.GetComponent<TileMap>().Active(false);
                // Only the first three tiles start shown; Update reveals the rest as the player
                // climbs.
                if (i > 2)
                {
                    go.SetActive(false);
                }
                gos.Add(go);
            }
        }
        else
        {
            // A level choice of 2 makes the first half plus one tiles hard, and a choice of 3
            // makes all of them hard; with 13 tiles, choice 2 gives 7. Any other choice leaves
            // zero hard tiles.
            switch (GameConst.dataGame.iLevelChoose)
            {
                case 1:
                    nTotalHardTile = 0;
                    break;
                case 2:
                    nTotalHardTile = nTotalTile / 2 + 1;
                    break;
                case 3:
                    nTotalHardTile = nTotalTile;
                    break;
            }

            int nCount = 0;
            for (int i = 0; i < nTotalTile; i++)
            {
                if (pool.Count == 0)
                {
                    pool.AddRange(tileTemplates);
                }
                goSpawnRan = pool[Random.Range(0, pool.Count)];
                pool.Remove(goSpawnRan);
                go = Instantiate<GameObject>(goSpawnRan);

                startPosition.y += mapDistance;
                go.transform.position = startPosition;
                go.transform.SetParent(tileParent.transform);
                gos.Add(go);
                if (nCount < nTotalHardTile)
                {
                    nCount++;
                    go.GetComponent<TileMap>().Active(true);
                }
                else
                {
                    go.GetComponent<TileMap>().Active(false);
                }
            }
        }
        indexTileRun = 0;

        #endregion
    }

    // Start gameplay
    public static void StartGame()
    {
        Instance._StartGame();
    }

    private void _StartGame()
    {
        state.StartGame();
    }

    public static void Restart()
    {
        Instance._Restart();
    }

    private void _Restart()
    {
        // Restart reruns setup; the tiles already built are kept, and those hidden below the
        // player are shown again.
        state.SetupGame();
        for (int i = 0; i < indexTileRun; i++)
        {
            gos[i].SetActive(true);
        }
        indexTileRun = 0;
    }

    private void Update()
    {
        
        // Hides at most one tile per frame, once that tile is more than sizeUnload below the
        // player, then shows the tile two above the new lowest one. With the player at y 100, a
        // tile at 65 is below 70 and is hidden.
        if(gos[indexTileRun].transform.position.y < player.transform.position.y - sizeUnload)
        {
            gos[indexTileRun].SetActive(false);
            indexTileRun++;
            if (indexTileRun + 2 < gos.Count)
            {
                gos[indexTileRun + 2].SetActive(true);
            }
        }
    }

    private void Optimize()
    {

    }
    private void OnDestroy()
    {
        instance = null;
    }

    private void OnApplicationPause(bool isPause)
    {
        // When the app goes to the background, the gameplay UI is asked to start its resume
        // countdown.
        if (isPause == true)
        {
            uiGamePlay.CountDownResumeGame(true);
        }
    }
}
