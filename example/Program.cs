/*
 * Builds every scene of the game from a table of layout actions, then drives the game one input
 * line at a time. Each line clicks the button of that name and runs half a second of frames. Start
 * fills Engine.Scenes, whose actions the engine runs after clearing its object list, and loads the
 * start menu. Step answers each line with the scene name and the text or sprite of every object
 * that shows one. Main connects Step to the console until input ends or Running goes false, while
 * the DodgeArrow layout fills Triggers for Step to fire around its frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The engine's part: lays out the scenes as the editor would and turns each line of input into a click.
public static class Program
{
    /// <summary>
    /// Press and release actions for buttons that must be held rather than clicked, keyed by object
    /// name. Entries are never removed, but Step uses one only while a Button of that name is in
    /// the current scene, and reloading DodgeArrow overwrites them with the new player's methods.
    /// </summary>
    static readonly Dictionary<string, (Action down, Action up)> Triggers = new();
    /// <summary>
    /// One clip shared by every button that Button makes.
    /// </summary>
    static readonly AudioClip Click = new AudioClip { name = "click" };

    public static void Main()
    {
        Start();
        string line;
        // Running is checked before reading, so once a click has cleared it the next line is never
        // read; a null from ReadLine ends the loop at end of input.
        while (Engine.Running && (line = Console.ReadLine()) != null)
            Console.WriteLine(Step(line));
    }

    public static void Start()
    {
        Engine.Scenes["StartMenu"] = () =>
        {
            var level = Add<LoadLevel>("LoadLevel");
            Button("Play", level.PlayButtonDown);
            Button("Options", level.Options);
            Button("Rate", level.Rating);
            Button("Information", level.Information);
            Button("Quit", level.QuitButtonDown);
        };
        Engine.Scenes["Options"] = () =>
        {
            var level = Add<LoadLevel>("LoadLevel");
            Button("Mute", level.Mute);
            // The click lambda captures the variable, not its value, so it calls the SoundButton
            // assigned below; that component can only be added once the button's object exists.
            SoundButton sound = null;
            var but = Button("Sound", () => sound.Music());
            sound = but.gameObject.AddComponent<SoundButton>();
            sound.but = but;
            sound.musicon = new Sprite { name = "musicon" };
            sound.musicoff = new Sprite { name = "musicoff" };
            Button("ResetHighScore", level.ResetHighScore);
            Button("MainMenu", level.MainMenu);
            var label = Add<Text>("HighScore");
            label.gameObject.AddComponent<HighScore>().highScore = label;
        };
        Engine.Scenes["Rate"] = () =>
        {
            Button("RateNow", Add<RatingRedirect>("RatingRedirect").OnRateButtonClick);
            Button("MainMenu", Add<LoadLevel>("LoadLevel").MainMenu);
        };
        Engine.Scenes["Information"] = () => Button("MainMenu", Add<LoadLevel>("LoadLevel").MainMenu);
        Engine.Scenes["DodgeArrow"] = () =>
        {
            var player = Add<Player>("player");
            player.speed = 0.05f;
            player.gameObject.AddComponent<Rigidbody2D>();
            player.transform.position = new Vector3(0, -3, 0);
            // Left and Right get no click listener. Movement comes from Triggers: Step invokes the
            // down action before its frames and the up action after them, so one line holds the
            // key for 30 frames.
            Button("Left", null);
            Triggers["Left"] = (player.OnDownMovementLeft, player.OnUpMovementLeft);
            Button("Right", null);
            Triggers["Right"] = (player.OnDownMovementRight, player.OnUpMovementRight);
            // Prefab takes the object back out of Engine.Objects, so the template acorn and
            // explosion never update and never turn up in Find; only copies made from them join
            // the scene.
            var acorn = Engine.Prefab("Acorn");
            acorn.AddComponent<AcornControllerSlow>().Explosion = Engine.Prefab("Explosion");
            Add<AcornGeneratorSlow>("AcornGeneratorSlow").arrowPrefab = acorn;
            Add<Text>("Countdown");
            Add<GameDirector>("GameDirector").Score = Add<Text>("Realtime");
            var music = Sound(Add<Audioplayer>("Music"), "music");
            music.playOnAwake = false;
        };
        Engine.Scenes["EndGame"] = () =>
        {
            Add<Text>("NewtonsApple");
            var score = Add<Score>("Score");
            score.highScore = Add<Text>("HighScore");
            score.Newton = Add<Text>("Newton");
            score.audio1 = Sound(score, "highscore");
            score.audio2 = Sound(score, "score");
            var level = Add<LoadLevel>("LoadLevel");
            Button("PlayAgain", level.PlayAgain);
            Button("MainMenu", level.MainMenu);
        };
        // The single frame runs Start on the menu's behaviours before any input arrives.
        Engine.Load("StartMenu");
        Engine.Frame(1 / 60f);
    }

    public static string Step(string line)
    {
        // Find searches only the current scene's objects. An empty or unknown line gives no button
        // and a default trigger with both actions null, so the step only runs frames, which is how
        // a caller waits half a second.
        var button = GameObject.Find(line)?.GetComponent<Button>();
        var trigger = button != null && Triggers.TryGetValue(line, out var t) ? t : default;
        trigger.down?.Invoke();
        button?.onClick.Invoke();
        // Thirty frames of 1/60 s make half a second. A scene load requested by the click happens
        // at the end of the first frame, so the new scene gets the other 29.
        for (int i = 0; i < 30; i++)
            Engine.Frame(1 / 60f);
        trigger.up?.Invoke();
        // Each object adds " name=text" if it has a Text, since Text wins over a sprite, else "
        // name=spriteName" if its Image has a sprite, else nothing; the Sound button with sprite
        // musicon adds " Sound=musicon".
        return Engine.Scene + string.Concat(Engine.Objects.Select(o => o.GetComponent<Text>() is Text text ? $" {o.name}={text.text}"
            : o.GetComponent<Image>()?.sprite is Sprite sprite ? $" {o.name}={sprite.name}" : ""));
    }

    /// <summary>
    /// The GameObject constructor adds the object to Engine.Objects, so whatever a scene action
    /// adds is live in the current scene.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static AudioSource Sound(Component owner, string clip)
    {
        var source = owner.gameObject.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    static Button Button(string name, Action click)
    {
        var button = Add<Button>(name);
        // The Image lets Step report a sprite once one is set, as the Sound button's shows musicon
        // or musicoff.
        button.gameObject.AddComponent<Image>();
        button.gameObject.AddComponent<ButtonSound>().sound = Click;
        button.onClick.AddListener(click);
        return button;
    }
}
