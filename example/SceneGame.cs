// The host's scene builder for scn_game: the climbing level. GameSystem builds the map at run
// time from the start pieces and tile templates made here.
using UnityEngine;

public static class SceneGame
{
    // The player's climb in units a second, and GameSystem's spacing of the tiles.
    private const float Speed = 5f;
    private const float TileHeight = 25.6f;

    public static void Build()
    {
        GameObject system = Make.Obj("GameSystem");
        GameSystem gameSystem = Make.Add<GameSystem>(system);
        GameState state = Make.Add<GameState>(system);

        GameObject camera = Make.Obj("Main Camera");
        GameCamera cam = Make.Add<GameCamera>(camera);
        Make.Set(cam, "v3Offset", new Vector3(0f, 5f, -10f));

        // The player, with a body so that its contacts are sent, carries the camera up.
        GameObject body = Make.Obj("Player");
        GamePlayer player = Make.Add<GamePlayer>(body);
        Make.Add<Rigidbody2D>(body);
        Make.Add<GamePlayerDieDetection>(body);
        Make.Set(player, "speed", Speed);
        Make.Set(player, "render", Make.Add<SpriteRenderer>(body));
        Make.Set(player, "col", Make.Add<BoxCollider2D>(body));
        player.tranCamera = camera.transform;

        // The death effect: active from the start, so that its Start hides the particles before
        // the first death shows them.
        GameObject effect = Make.Obj("DeadEffect", body.transform);
        GameObject[] particles = new GameObject[3];
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i] = Make.Obj("Particle" + i, effect.transform);
            Make.Add<Rigidbody2D>(particles[i]);
        }
        Make.Set(Make.Add<GamePlayerDeadEffect>(effect), "particles", particles);
        Make.Set(player, "effect", effect);

        // The level timer, and the pause panel with what is left of the pause budget.
        GameObject ui = Make.Obj("UIGameplay");
        UIGameplay uiGameplay = Make.Add<UIGameplay>(ui);
        Make.Set(uiGameplay, "textCountDown", Make.Text("TimeCountDown", ui.transform));
        GameObject pause = Make.Obj("Pause", ui.transform, false);
        Make.Set(uiGameplay, "textTimeRemaining", Make.Text("TimeRemaining", pause.transform));
        Make.Set(uiGameplay, "objPause", pause);

        Make.Add<Example>(Make.Obj("Example"));
        Make.PopupControl();

        GameObject[] starts = new GameObject[3];
        for (int i = 0; i < starts.Length; i++)
        {
            starts[i] = Make.Prefab("Start" + (i + 1));
        }
        Make.Set(gameSystem, "uiGamePlay", uiGameplay);
        Make.Set(gameSystem, "state", state);
        Make.Set(gameSystem, "cam", cam);
        Make.Set(gameSystem, "player", player);
        Make.Set(gameSystem, "startPrefabs", starts);
        Make.Set(gameSystem, "superEasyTiles", new GameObject[]
        {
            Tile("SuperEasy1", 3f, 8f).gameObject, Tile("SuperEasy2", 3f, 12.8f).gameObject, Tile("SuperEasy3", 3f, 18f).gameObject
        });
        Make.Set(gameSystem, "tileTemplates", new GameObject[] { WallTile(), MoverTile(), SpinnerTile() });

        // The finish, above the last tile of the map that GameSystem builds for this level.
        DataGame data = GameConst.dataGame;
        int level = data.isLevelBlock ? data.iLevelChoose - 1 : 0;
        int tiles = (int)((60 + level * 30) / (TileHeight / Speed)) + 2;
        GameObject finish = Make.Obj("Finish");
        finish.transform.position = new Vector3(0f, (tiles + 1) * TileHeight, 0f);
        Zone(finish);
        Make.Add<GameEndDetection>(finish);
    }

    // Hard: two walls that leave no straight way up.
    private static GameObject WallTile()
    {
        TileMap map = Tile("TileWall", -3f, 12.8f);
        map.hardObject = Make.Obj("Hard", map.transform);
        Block(map.hardObject.transform, -1.5f, 6f, 3f);
        Block(map.hardObject.transform, 1.5f, 18f, 3f);
        return map.gameObject;
    }

    // Hard: entering the trigger sends a block across the way.
    private static GameObject MoverTile()
    {
        TileMap map = Tile("TileMover", 3f, 12.8f);
        map.hardObject = Make.Obj("Hard", map.transform);
        GameElementTriggerMoveToTarget mover = Make.Add<GameElementTriggerMoveToTarget>(Block(map.hardObject.transform, 4f, 16f, 1.5f));
        Make.Set(mover, "direction", new Vector3(-2f, 0f, 0f));
        mover.enabled = false;
        Trigger(map.hardObject.transform, mover);
        return map.gameObject;
    }

    // Hard: entering the trigger turns a bar at the side.
    private static GameObject SpinnerTile()
    {
        TileMap map = Tile("TileSpinner", -3f, 12.8f);
        map.hardObject = Make.Obj("Hard", map.transform);
        GameElementTriggerRotate spinner = Make.Add<GameElementTriggerRotate>(Block(map.hardObject.transform, 3f, 14f, 3f));
        Make.Set(spinner, "spd", 90f);
        spinner.enabled = false;
        Trigger(map.hardObject.transform, spinner);
        return map.gameObject;
    }

    // A tile template whose easy object holds one block at the side, clear of the straight way
    // (the super-easy tiles all at the right).
    private static TileMap Tile(string name, float easyX, float easyY)
    {
        GameObject tile = Make.Prefab(name);
        TileMap map = Make.Add<TileMap>(tile);
        map.fSizeY = TileHeight;
        map.easyObject = Make.Obj("Easy", tile.transform);
        Block(map.easyObject.transform, easyX, easyY, 1.5f);
        return map;
    }

    // An obstacle: a box tagged Die.
    private static GameObject Block(Transform parent, float x, float y, float width)
    {
        GameObject block = Make.Obj("Block", parent);
        block.tag = "Die";
        block.transform.localPosition = new Vector3(x, y, 0f);
        Make.Add<BoxCollider2D>(block).size = new Vector2(width, 1f);
        return block;
    }

    // A trigger zone across the tile, low in it, that starts the given obstacles.
    private static void Trigger(Transform parent, params GameElementTrigger[] elements)
    {
        GameObject zone = Make.Obj("Trigger", parent);
        zone.transform.localPosition = new Vector3(0f, 4f, 0f);
        Zone(zone);
        Make.Set(Make.Add<GameTrigger>(zone), "triggers", elements);
    }

    private static void Zone(GameObject go)
    {
        BoxCollider2D box = Make.Add<BoxCollider2D>(go);
        box.isTrigger = true;
        box.size = new Vector2(20f, 1f);
    }
}
