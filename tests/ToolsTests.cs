/*
 * Drives the game through the inherited Run command script and host frame stepping, then checks
 * screen dumps, component fields read with Make.Get, and the fake AndroidPhone's record of dialogs
 * and intents. Most tests build their own scene or objects. The date picker and share tests go
 * through static AndroidPhone members, so the share test clears StartedIntents before reading it
 * by index. Inside is a local even-odd point test that only the mesh test uses, to check that each
 * triangle's centroid lies within the outline.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The log viewer and Google Play Games start (scn_login), the country
/// dropdown (scn_main), the music list, date picker and share, the polygon mesh and the shake.
/// </summary>
public class ToolsTests : GameTest
{
    [Fact]
    public void LoginSceneStartsTheLogViewerAndGooglePlayGamesOnce()
    {
        // Loading scn_login twice lets the single-instance checks below cover entering the scene
        // again.
        Run("scene scn_login", "scene scn_login", "wait 1");
        Debug.Log("plain line");
        Debug.LogWarning("careful");
        Debug.LogError("broken");
        // Two taps at the same point open the log panel, as the next test times. The trailing
        // click with false hides it again after the screen dump is taken.
        string shown = Run("touch 5 5", "release", "touch 5 5", "release", "screen", "click HelperLog.ShowLog false");
        // Each entry shows as a colour tag for its level, then a bracketed prefix, then the
        // message. Errors also carry " - e : " after the text.
        Assert.Matches(@"LogPanel/LogText: .*<color=white>\[[^\]]+\]plain line</color>", shown);
        Assert.Matches(@"<color=yellow>\[[^\]]+\]careful</color>", shown);
        Assert.Matches(@"<color=red>\[[^\]]+\]broken - e : ", shown);
        Assert.True(Object.FindObjectOfType<SystemGenerator>().IsLoadingDone());
        // Copies made later destroy themselves, each one, and the first stays the instance.
        GameObject system = HelperSystem.Instance.gameObject;
        Object.Instantiate(system);
        Object.Instantiate(system);
        host.RunFrames(1);
        Assert.Single(Object.FindObjectsOfType<HelperSystem>());
        Assert.Single(Object.FindObjectsOfType<GooglePlusInit>());
        // These check that the Play Games platform was configured to require Google Plus, was
        // activated and has debug logging on.
        Assert.True(PlayGamesPlatform.Configuration.IsRequiringGooglePlus);
        Assert.True(PlayGamesPlatform.Instance.IsActivated);
        Assert.True(PlayGamesPlatform.DebugLogEnabled);
    }

    [Theory]
    [InlineData("0.1", true)]
    [InlineData("0.4", false)]
    public void TwoTapsOpenTheLogOnlyWithinTheDoubleClickTime(string gap, bool opens)
    {
        // A 0.1 s gap between taps opens the panel and a 0.4 s gap does not, so the double-click
        // limit lies between the two.
        string screen = Run("scene scn_login", "wait 1", "touch 5 5", "release", "wait " + gap, "touch 5 5", "release", "screen", "click HelperLog.ShowLog false");
        Assert.Equal(opens, screen.Contains("LogPanel/LogText"));
    }

    [Fact]
    public void CountryDropDownChoosesByOptionValueAndMarksTheChosenRow()
    {
        SignUpAndLogin();
        Run("scene scn_main", "wait 1");
        DropDownConfig drop = Object.FindObjectOfType<DropDownConfig>();
        // Opening the list shows United Arab Emirates in the header and one CountryItem clone per
        // country.
        string open = Run("click DropDownConfig.OnClick", "screen");
        Assert.Contains("Countries/Content: United Arab Emirates", open);
        Assert.Contains("Items/CountryItem(Clone)/Name: Vietnam", open);
        DropDownItem[] rows = Object.FindObjectsOfType<DropDownItem>();
        // The test relies on the third row found being United States. Choosing it closes the list,
        // sets the flag sprite named "us" and reparents the check mark under that row.
        rows[2].OnClick();
        string chosen = Run("screen");
        Assert.Contains("Countries/Content: United States", chosen);
        Assert.DoesNotContain("Items/", chosen);
        Assert.Same(rows[2].transform, Make.Get<Transform>(drop, "tfCheck").parent);
        Sprite flag = Make.Get<Image>(drop, "imgContent").sprite;
        Assert.Equal("us", flag.name);

        // A value that is not the option's position; no flag keeps the image.
        int picked = -1;
        drop.onClick = value => picked = value;
        drop.CreateOption(new DropDownOption(42, "Elsewhere", string.Empty));
        // SetValue looks the option up by its value, 42, not by its position, and passes that
        // value to onClick.
        Assert.Contains("Countries/Content: Elsewhere", Run("click DropDownConfig.SetValue 42", "screen"));
        Assert.Equal(42, picked);
        Assert.Same(flag, Make.Get<Image>(drop, "imgContent").sprite);
    }

    [Fact]
    public void MusicPopupListsThePhoneSongsAndPlaysTheClickedRow()
    {
        // The folder holds two audio files and a jpg. MUSIC_FOLDER points the loader at it, and
        // "load 2 item(s)" shows that the jpg is left out.
        string folder = Directory.CreateTempSubdirectory().FullName;
        foreach (string file in new[] { "Desert Song.mp3", "Rain.ogg", "cover.jpg" })
        {
            File.WriteAllText(Path.Combine(folder, file), string.Empty);
        }
        Environment.SetEnvironmentVariable("MUSIC_FOLDER", folder);
        string list = Run("scene scn_login", "click PopupControl.ShowPopupMusic", "wait 0.1", "click LoadSongNames.GetSongData", "screen");
        Assert.Contains("load 2 item(s)", list);
        Assert.Contains("SongItem(Clone)/Title: Desert Song", list);
        Assert.Contains("SongItem(Clone)/Title: Rain", list);
        UISongItem[] rows = Object.FindObjectsOfType<UISongItem>();
        // After two clicks, only the last row clicked is playing and shows its played icon.
        rows[0].OnClick();
        rows[1].OnClick();
        AudioSource source = Object.FindObjectOfType<LoadSongNames>().GetComponent<AudioSource>();
        Assert.Equal("Rain", source.clip.name);
        Assert.True(source.isPlaying);
        Assert.False(Make.Get<GameObject>(rows[0], "iconPlayed").activeSelf);
        Assert.True(Make.Get<GameObject>(rows[1], "iconPlayed").activeSelf);
    }

    [Fact]
    public void DatePickerCallsBackOnceWithTheMonthCorrectedAndReopensOnThatDate()
    {
        List<DateTime> picked = new List<DateTime>();
        DateTimePicker.PickDate(picked.Add);
        AndroidJavaObject dialog = AndroidPhone.ShownDatePicker;
        // The fake phone reports the pick to the dialog's listener with a 0-based month, so 3
        // arrives as 2. The callback must still receive March.
        AndroidPhone.PickDate(2001, 3, 15);
        // Some Androids call onDateSet twice for one pick.
        AndroidJavaProxy listener = (AndroidJavaProxy)Make.Get<object[]>(dialog, "arguments")[1];
        // arguments[1] is the listener passed to the dialog. Calling it a second time with the
        // same date must not add a second entry.
        listener.Invoke("onDateSet", new object[] { dialog, 2001, 2, 15 });
        Assert.Equal(new[] { new DateTime(2001, 3, 15) }, picked);

        DateTimePicker.PickDate(picked.Add);
        object[] shown = Make.Get<object[]>(AndroidPhone.ShownDatePicker, "arguments");
        // Reopening starts the dialog on the last date picked, with the month 0-based again: 2001,
        // 2, 15.
        Assert.Equal(new object[] { 2001, 2, 15 }, shown[2..]);
    }

    [Fact]
    public void ShareSendsTheTextAndTheImageWrittenBeforeIt()
    {
        // StartedIntents is static, so clearing it makes indices 0 and 1 the two shares made here.
        AndroidPhone.StartedIntents.Clear();
        ShareButtonController.shareText();
        ShareButtonController.ShareImage("ImageShareSocial");
        AndroidIntent text = AndroidPhone.StartedIntents[0];
        AndroidIntent image = AndroidPhone.StartedIntents[1];
        Assert.Equal(("ACTION_SEND", "text/plain"), (text.Action, text.Type));
        Assert.StartsWith("https://play.google.com/", text.Extras["EXTRA_TEXT"]);
        Assert.Equal(("ACTION_SEND", "image/png"), (image.Action, image.Type));
        // A content URI of the app's file provider, which the app may let the target read.
        string uri = image.Extras["EXTRA_STREAM"];
        Assert.StartsWith("content://" + AndroidPhone.PackageName + ".fileprovider/", uri);
        // The image intent carries the read-URI grant flag and no other flags.
        Assert.Equal(AndroidPhone.FlagGrantReadUriPermission, image.Flags);
        // The file named at the end of the URI must be in persistentDataPath and match the bundled
        // PNG byte for byte.
        string path = Path.Combine(Application.persistentDataPath, Path.GetFileName(uri));
        Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "ImageShareSocial.png")), File.ReadAllBytes(path));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void MeshCoversAConcaveColliderWithTrianglesInsideIt(bool clockwise)
    {
        // A U: a 4 x 3 block less a 2 x 2 notch, area 8.
        Vector2[] outline = { new Vector2(0, 0), new Vector2(4, 0), new Vector2(4, 3), new Vector2(3, 3),
            new Vector2(3, 1), new Vector2(1, 1), new Vector2(1, 3), new Vector2(0, 3) };
        if (clockwise)
        {
            // Reversing the points flips the winding, so both orientations must triangulate the
            // same way.
            Array.Reverse(outline);
        }
        GameObject shape = Make.Obj("Shape");
        Make.Add<PolygonCollider2D>(shape).points = outline;
        MeshFilter filter = Make.Add<MeshFilter>(shape);
        Make.Add<CustomMesh>(shape);
        host.RunFrames(1);

        Vector3[] v = filter.mesh.vertices;
        int[] t = filter.mesh.triangles;
        // A simple polygon with n vertices splits into n - 2 triangles. Here 8 points give 6
        // triangles, which is 18 indices.
        Assert.Equal(3 * (outline.Length - 2), t.Length);
        float area = 0;
        for (int i = 0; i < t.Length; i += 3)
        {
            Vector3 a = v[t[i]], b = v[t[i + 1]], c = v[t[i + 2]];
            // Half the absolute cross product of two edges is the triangle's area. The sum must
            // equal the U's 8 to 3 decimal places.
            area += Mathf.Abs((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x)) / 2;
            Assert.True(Inside(outline, (a + b + c) / 3), "triangle " + i / 3 + " is outside");
        }
        Assert.Equal(8f, area, 3);
    }

    [Fact]
    public void ShakeStaysWithinTheDampedMagnitudeIgnoresASecondCallAndPutsTheObjectBack()
    {
        Vector3 start = new Vector3(1, 2, -10);
        GameObject go = Make.Obj("Camera");
        go.transform.position = start;
        SelvavoShake shake = Make.Add<SelvavoShake>(go);
        shake.ShakeCamera(0.5f, 1f);
        // This call comes while the first shake runs and must be ignored, so the bounds below use
        // 0.5 and 1 only.
        shake.ShakeCamera(5f, 10f);
        float moved = 0;
        for (int frame = 1; frame < 60; frame++)
        {
            host.RunFrames(1);
            Vector3 offset = go.transform.position - start;
            // The bound stays at full size until three quarters of the 60 frames have passed, then
            // falls linearly to 0. At frame 50, 4 × 50 / 60 − 3 ≈ 0.333, so the damper is 0.667
            // and the offset limit is about 0.333.
            float damper = 1 - Mathf.Clamp(4f * frame / 60f - 3f, 0f, 1f);
            float far = Math.Max(Math.Abs(offset.x), Math.Abs(offset.y));
            moved = Math.Max(moved, far);
            Assert.InRange(far, 0f, 0.5f * damper + 1e-4f);
            Assert.Equal(0f, offset.z);
        }
        // Two more frames let the shake finish and return the object to its start.
        host.RunFrames(2);
        Assert.Equal(start, go.transform.position);
        // A peak of at least 0.1 shows that the object really moved.
        Assert.InRange(moved, 0.1f, 0.5f);

        // A shake after the first one has ended lasts its own duration.
        host.RunFrames(1);
        Assert.False(shake.isRunning);
        shake.ShakeCamera(0.5f, 1f);
        // 63 frames covers a shake of duration 1 with some margin, after which it must have
        // stopped and put the object back.
        host.RunFrames(63);
        Assert.False(shake.isRunning);
        Assert.Equal(start, go.transform.position);
    }

    // Even-odd ray test.
    private static bool Inside(Vector2[] polygon, Vector2 p)
    {
        bool inside = false;
        // j trails i by one, so each pass tests the edge from polygon[j] to polygon[i], including
        // the closing edge from last to first.
        for (int i = 0, j = polygon.Length - 1; i < polygon.Length; j = i++)
        {
            Vector2 a = polygon[i], b = polygon[j];
            // The edge must straddle the horizontal line through p, and its crossing must lie to
            // the right of p. The straddle test means a.y differs from b.y, so the division never
            // divides by zero.
            if ((a.y > p.y) != (b.y > p.y) && p.x < b.x + (a.x - b.x) * (p.y - b.y) / (a.y - b.y))
            {
                inside = !inside;
            }
        }
        return inside;
    }
}
