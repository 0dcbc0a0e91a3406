// The host's scene builder for scn_game_flapy: the second game's timer and pause screen, and its
// game manager with the 3-2-1 count-down. The game itself is not in the sources.
using UnityEngine;
using UnityEngine.UI;

public static class SceneGameFlapy
{
    public static void Build()
    {
        Make.PopupControl();

        GameObject canvas = Make.Obj("UIGamePlay");
        UIGamePlayFlappyBird ui = Make.Add<UIGamePlayFlappyBird>(canvas);
        Make.Set(ui, "textCountDown", Make.Text("TimeLevel", canvas.transform));
        // The pause panel shows what is left of the pause budget.
        GameObject pause = Make.Obj("PausePanel", canvas.transform);
        Make.Set(ui, "textTimeRemaining", Make.Text("TimeRemaining", pause.transform));
        Make.Set(ui, "objPause", pause);

        // The count-down's number pulses through the tween on its own object.
        Text number = Make.Text("CountDown", canvas.transform);
        TweenScale tween = Make.Add<TweenScale>(number.gameObject);
        tween.enabled = false;
        number.gameObject.SetActive(false);

        GameObject manager = Make.Obj("GameManager");
        flapyBird.GameManager game = Make.Add<flapyBird.GameManager>(manager);
        CountDownStartGame countDown = Make.Add<CountDownStartGame>(manager);
        Make.Set(countDown, "tween", tween);
        Make.Set(countDown, "textTime", number);
        game.countDown = countDown;
        Make.Set(game, "uiGamePlay", ui);
        ui.gameManager = game;
    }
}
