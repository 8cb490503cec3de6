// Starts the game's scripts without the Unity engine: does the host's part for the stage-select
// screen and a puzzle board, and prints what the project's classes computed.
using System;
using System.Collections.Generic;
using System.Linq;
using COMMON;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Builds the scenes' objects with the project's classes and fills the fields that a scene would.
/// </summary>
public static class Scene {

    /// <summary>The stage-select scene's objects.</summary>
    public class StageScreen {
        public StageSelect_Manager m_Manager;
        public UI_Popup_StageUnlock m_Popup;
        public List<StageSelect> m_Buttons = new List<StageSelect>();
    }

    /// <summary>A puzzle board with one of each piece.</summary>
    public class Board {
        public Static_ObjectList_Manager m_Manager;
        public Rigidbody2D m_Block;
        public Static_Object_Marble m_Marble;
        public Model_Marble m_Player;
        public Static_Object_Teleport m_PortalA;
        public Static_Object_Teleport m_PortalB;
        public Static_Object_GravitySwitch m_GravitySwitch;
        public Transform m_DieLine;
        public Static_Object_Piano m_Piano;
        public Static_Piano_Button m_Key;
        public Static_Object_Switch m_Switch;
        public Object_Star m_Star;
        public BoxCollider2D m_SpeedArea;
        public Static_Object_Circle m_Circle;
        public Static_SliderNormal m_Slider;
        public Static_SpinNormal m_Spin;
        public Static_Object_Domino m_Domino;
        public Static_Object_L_90_Left m_L_90_Left;
    }

    // A new object, under _parent where one is given.
    public static GameObject Make( string _name, Component _parent = null, string _tag = "Untagged") {
        GameObject go = new GameObject( _name);
        go.tag = _tag;
        go.transform.parent = _parent is null ? null : _parent.transform;
        return go;
    }

    public static T Add<T>( string _name, Component _parent = null, string _tag = "Untagged") where T : Component, new() {
        return Make( _name, _parent, _tag).AddComponent<T>();
    }

    public static AudioClip Clip( string _name, int _seconds) {
        return AudioClip.Create( _name, 44100 * _seconds, 2, 44100, false);
    }

    // Both sides of a trigger contact, as the physics engine reports it.
    public static void Touch( Component _a, Component _b) {
        _a.gameObject.SendMessage( "OnTriggerEnter2D", _b.GetComponent<Collider2D>());
        _b.gameObject.SendMessage( "OnTriggerEnter2D", _a.GetComponent<Collider2D>());
    }

    // The objects that live across scenes: SoundManager, UI_SceneChange and AndroidButton_Manager.
    public static SoundManager Persistent() {
        SoundManager sound = Add<SoundManager>( "SoundManager");
        sound.m_Mixer = new AudioMixer();
        sound.m_BGM_AudioSource = sound.gameObject.AddComponent<AudioSource>();
        sound.m_MainMenuBGM = Clip( "MainMenu_BGM", 120);
        sound.m_InGameBGM = Clip( "InGame_BGM", 120);
        for (int i = 0; i < 4; i++) {
            sound.m_SE_AudioSourceList.Add( sound.gameObject.AddComponent<AudioSource>());
        }
        foreach (eSE se in Enum.GetValues<eSE>()) {
            sound.m_SE_AudioClipList.Add( Clip( se.ToString(), 1));
        }
        Add<UI_SceneChange>( "UI_SceneChange");
        Add<AndroidButton_Manager>( "AndroidButton_Manager");
        return sound;
    }

    // A blank sprite; stage _i's art is 100 + _i wide.
    static Sprite Blank( int _i) {
        return Sprite.Create( new Texture2D( 100 + _i, 50), new Rect( 0f, 0f, 100 + _i, 50), Vector2.zero);
    }

    public static StageScreen Build_StageSelect() {
        StageScreen screen = new StageScreen();
        screen.m_Manager = Add<StageSelect_Manager>( "StageSelect_Manager");
        screen.m_Popup = Add<UI_Popup_StageUnlock>( "Popup_StageUnlock");
        screen.m_Popup.m_StageLabel = Add<UILabel>( "Label", screen.m_Popup);
        screen.m_Popup.gameObject.SetActive( false);

        for (int stage = 1; stage <= 6; stage++) {
            StageSelect button = Add<StageSelect>( "Stage" + stage);
            button.m_Stage = stage;
            button.m_Button = Add<UI2DSprite>( "Button", button).transform;
            button.m_Shadow = Add<UI2DSprite>( "Shadow", button).transform;
            button.m_Stage_Obj = Make( "Stage", button);
            button.m_Stage_Gold_Obj = Make( "Stage_Gold", button);
            button.m_Stage_Gold_Obj.SetActive( false);
            button.m_Stage_Gold_Image = Add<UI2DSprite>( "Gold_Image", button.m_Stage_Gold_Obj.transform).transform;
            button.m_Count = Add<UILabel>( "Count", button);
            button.m_ShadowCount = Add<UILabel>( "ShadowCount", button);
            button.m_UI_Popup_StageUnlock = screen.m_Popup;
            for (int i = 1; i <= 6; i++) {
                button.m_StageImageList.Add( Blank( i));
                button.m_StageGoldImageList.Add( Blank( 10 + i));
            }
            screen.m_Buttons.Add( button);
        }
        return screen;
    }

    // A board piece: the Static_Object that play and stop go through, registered with the manager.
    static Static_Object Piece( Board _board, string _name, string _tag) {
        Static_Object piece = Add<Static_Object>( _name, null, _tag);
        _board.m_Manager.m_StaticObjectList.Add( piece);
        return piece;
    }

    static T Marble<T>( string _name, string _tag, Vector3 _position) where T : Static_Object_Marble, new() {
        T marble = Add<T>( _name, null, _tag);
        marble.gameObject.AddComponent<Rigidbody2D>();
        marble.gameObject.AddComponent<CircleCollider2D>();
        marble.transform.localPosition = _position;
        marble.transform.localScale = new Vector3( 1.357547f, 1.357547f, 1f);
        return marble;
    }

    static Static_Object_Teleport Portal( Board _board, Vector3 _position) {
        Static_Object piece = Piece( _board, "Teleport", "Tag_Teleport");
        piece.transform.localPosition = _position;
        Static_Object_Teleport portal = Add<Static_Object_Teleport>( "Portal", piece);
        portal.gameObject.AddComponent<CircleCollider2D>();
        piece.m_Rigidbody2DList.Add( portal.gameObject.AddComponent<Rigidbody2D>());
        portal.m_Shadow_Transform = Add<SpriteRenderer>( "Shadow", piece).transform;
        portal.transform.localScale = new Vector3( 0.8f, 0.8f, 1f);
        return portal;
    }

    public static Board Build_Board() {
        Board board = new Board();
        board.m_Manager = Add<Static_ObjectList_Manager>( "Static_ObjectList_Manager");
        Add<Camera>( "Main Camera", null, "MainCamera");

        Static_Object block = Piece( board, "Block", "Untagged");
        board.m_Block = Add<Rigidbody2D>( "Body", block);
        block.m_Rigidbody2DList.Add( board.m_Block);

        board.m_Marble = Marble<Static_Object_Marble>( "Marble", "Tag_Marble", new Vector3( -2f, 1f, 0f));
        Static_Object marblePiece = board.m_Marble.gameObject.AddComponent<Static_Object>();
        marblePiece.m_Rigidbody2DList.Add( board.m_Marble.GetComponent<Rigidbody2D>());
        board.m_Manager.m_StaticObjectList.Add( marblePiece);
        board.m_Player = Marble<Model_Marble>( "Player", "Player", new Vector3( 0f, 3f, 0f));

        board.m_PortalA = Portal( board, new Vector3( -2f, 0f, 0f));
        board.m_PortalB = Portal( board, new Vector3( 4f, 2f, 0f));
        board.m_PortalA.m_Target_Teleport = board.m_PortalB.transform;
        board.m_PortalB.m_Target_Teleport = board.m_PortalA.transform;

        Static_Object gravityPiece = Piece( board, "GravitySwitch", "Tag_GravitySwitch");
        board.m_GravitySwitch = Add<Static_Object_GravitySwitch>( "GravitySwitch", gravityPiece);
        BoxCollider2D trigger = board.m_GravitySwitch.gameObject.AddComponent<BoxCollider2D>();
        trigger.enabled = false;
        gravityPiece.m_Collider2DList.Add( trigger);
        board.m_GravitySwitch.m_Collider = Add<BoxCollider2D>( "Collider", gravityPiece).gameObject;
        board.m_GravitySwitch.m_GravityEffect = Add<ParticleSystem>( "GravityEffect", gravityPiece);
        board.m_GravitySwitch.m_GravityEffect.gameObject.SetActive( false);
        board.m_DieLine = Make( "Die_Line").transform;
        board.m_DieLine.localPosition = new Vector3( 0f, -6f, 0f);

        Static_Object pianoPiece = Piece( board, "Piano", "Tag_Piano");
        board.m_Piano = pianoPiece.gameObject.AddComponent<Static_Object_Piano>();
        board.m_Key = Add<Static_Piano_Button>( "Piano_1", pianoPiece);
        board.m_Key.gameObject.AddComponent<BoxCollider2D>();
        board.m_Key.m_Color = new Color( 1f, 0.5f, 0f, 1f);
        board.m_Key.m_Particle = Add<ParticleSystem>( "Particle", board.m_Key).gameObject;
        board.m_Key.m_Particle.SetActive( false);
        board.m_Piano.m_PianoList.Add( board.m_Key.gameObject.AddComponent<SpriteRenderer>());
        board.m_Piano.m_PianoParticleList.Add( board.m_Key.m_Particle);

        Static_Object switchPiece = Piece( board, "Switch", "Tag_Switch");
        switchPiece.m_Rigidbody2DList.Add( Add<Rigidbody2D>( "Body", switchPiece));
        Static_Object_Switch_Object switchObject = switchPiece.gameObject.AddComponent<Static_Object_Switch_Object>();
        switchObject.m_Point = Add<SpriteRenderer>( "Point", switchPiece).gameObject;
        board.m_Switch = Add<Static_Object_Switch>( "Button", switchPiece);
        board.m_Switch.gameObject.AddComponent<BoxCollider2D>().enabled = false;
        board.m_Switch.m_Collider = Add<BoxCollider2D>( "Collider", switchPiece).gameObject;
        board.m_Switch.m_SwitchObject = switchObject;
        board.m_Switch.transform.localPosition = new Vector3( 0f, 0.13f, 0.1f);
        switchObject.m_Static_Object_Switch = board.m_Switch;

        board.m_Star = Add<Object_Star>( "Star", null, "Tag_Star");
        board.m_Star.gameObject.AddComponent<CircleCollider2D>();
        board.m_Manager.m_CandyList.Add( board.m_Star);

        Static_Object speedPiece = Piece( board, "SpeedArea", "Tag_SpeedArea");
        board.m_SpeedArea = Add<BoxCollider2D>( "SpeedArea", speedPiece);
        speedPiece.m_Collider2DList.Add( board.m_SpeedArea);

        Static_Object circlePiece = Piece( board, "Circle", "Tag_Circle");
        board.m_Circle = circlePiece.gameObject.AddComponent<Static_Object_Circle>();
        board.m_Circle.m_CircleCollider2D = circlePiece.gameObject.AddComponent<CircleCollider2D>();

        Static_Object sliderPiece = Piece( board, "SliderNormal", "Tag_SliderNormal");
        board.m_Slider = sliderPiece.gameObject.AddComponent<Static_SliderNormal>();
        board.m_Slider.m_SliderJoint2D = Add<SliderJoint2D>( "Platform", sliderPiece);
        board.m_Slider.m_SliderJoint2D.useMotor = true;
        board.m_Slider.m_NormalCollider = board.m_Slider.m_SliderJoint2D.gameObject.AddComponent<BoxCollider2D>();
        board.m_Slider.m_SliderAreaCollider = Add<BoxCollider2D>( "SliderArea", sliderPiece).gameObject;
        board.m_Slider.m_MoveSpeed = 1f;
        board.m_Slider.m_MoveTime = 1f;

        Static_Object spinPiece = Piece( board, "SpinNormal", "Tag_SpinNormal");
        board.m_Spin = spinPiece.gameObject.AddComponent<Static_SpinNormal>();
        board.m_Spin.m_SpinNormal = Add<Rigidbody2D>( "Spin", spinPiece).gameObject;
        board.m_Spin.m_Collider = Add<BoxCollider2D>( "SpinNormalCollider", spinPiece).gameObject;

        Static_Object dominoPiece = Piece( board, "Domino", "Tag_Domino");
        board.m_Domino = dominoPiece.gameObject.AddComponent<Static_Object_Domino>();
        for (int i = 0; i < 3; i++) {
            Static_Object_Domino_Object domino = Add<Static_Object_Domino_Object>( "Domino", dominoPiece);
            domino.gameObject.AddComponent<BoxCollider2D>();
            domino.transform.localPosition = new Vector3( i * 0.5f, 0f, 0f);
            dominoPiece.m_Rigidbody2DList.Add( domino.gameObject.AddComponent<Rigidbody2D>());
            board.m_Domino.m_DominoList.Add( domino.transform);
        }

        Static_Object lPiece = Piece( board, "L_90_Left", "Tag_L_90_Left");
        board.m_L_90_Left = lPiece.gameObject.AddComponent<Static_Object_L_90_Left>();
        board.m_L_90_Left.m_HingeObject = Make( "Hinge", lPiece).transform;
        lPiece.m_Rigidbody2DList.Add( board.m_L_90_Left.m_HingeObject.gameObject.AddComponent<Rigidbody2D>());
        return board;
    }

    public static void Steps( int _frames) {
        for (int i = 0; i < _frames; i++) {
            Host.Step();
        }
    }
}

/// <summary>
/// Does what the host and a player would on the stage-select screen and a board, and prints it.
/// </summary>
public static class Program {

    static void Print( Scene.Board _board, SoundManager _sound) {
        Console.WriteLine( "  marble at " + _board.m_Marble.transform.position + ", scale " + _board.m_Marble.transform.localScale + ", body " + _board.m_Marble.GetComponent<Rigidbody2D>().bodyType);
        Console.WriteLine( "  portals shown: " + _board.m_PortalA.gameObject.activeInHierarchy + ", " + _board.m_PortalB.gameObject.activeInHierarchy);
        Console.WriteLine( "  gravity " + Physics2D.gravity + ", die line at " + _board.m_DieLine.localPosition);
        Console.WriteLine( "  piano key " + _board.m_Key.GetComponent<SpriteRenderer>().color + ", particle " + _board.m_Key.m_Particle.activeSelf);
        Console.WriteLine( "  switch at " + _board.m_Switch.transform.localPosition + ", point shown " + _board.m_Switch.m_SwitchObject.m_Point.activeSelf);
        Console.WriteLine( "  star shown " + _board.m_Star.gameObject.activeSelf + ", turned " + _board.m_Star.transform.localEulerAngles);
        Console.WriteLine( "  effects playing: " + string.Join( ", ", _sound.m_SE_AudioSourceList.Where( s => s.isPlaying).Select( s => s.clip.name)));
    }

    public static void Main() {
        SoundManager sound = Scene.Persistent();
        // As the title screen would on its way to stage select, with the stars played missions left.
        UI_SceneChange.Shared.Set_SceneChange( eSceneType.eStageSelect);
        for (int i = 1; i <= 24; i++) {
            DataManager.Shared.Save_Data( "Stage1_" + i, "3");
        }
        DataManager.Shared.Save_Data( "Stage2_1", "2");

        Scene.StageScreen screen = Scene.Build_StageSelect();
        Host.Step();
        Console.WriteLine( "Stage select (" + Host.loadedScene + "):");
        foreach (StageSelect button in screen.m_Buttons) {
            bool dimmed = button.m_Button.GetComponent<UI2DSprite>().color.a < 1f;
            Console.WriteLine( "  " + button.name + ": " + button.m_Count.text + ( button.m_Stage_Gold_Obj.activeSelf ? ", gold" : "") + ( dimmed ? ", dimmed" : ""));
        }
        screen.m_Buttons[2].Play();
        Console.WriteLine( "Stage 3 pressed: popup shown " + screen.m_Popup.gameObject.activeSelf + ", \"" + screen.m_Popup.m_StageLabel.text + "\"");
        screen.m_Buttons[0].Play();
        Console.WriteLine( "Stage 1 pressed: scene " + Host.loadedScene);
        Host.PressKey( KeyCode.Escape);
        Host.Step();
        Console.WriteLine( "Back key: scene " + Host.loadedScene);

        Scene.Board board = Scene.Build_Board();
        Host.Step();
        // As the play button would.
        Common.Shared.m_isPlay = true;
        sound.Play_InGame_BGM();
        board.m_Manager.Set_Play_StaticObject( true);
        Console.WriteLine( "Board playing, music " + sound.m_BGM_AudioSource.clip.name + ", block body " + board.m_Block.bodyType);
        Scene.Touch( board.m_PortalA, board.m_Marble);
        Scene.Touch( board.m_GravitySwitch, board.m_Player);
        Scene.Touch( board.m_Key, board.m_Marble);
        Scene.Touch( board.m_Switch, board.m_Marble);
        Scene.Touch( board.m_Star, board.m_Player);
        Console.WriteLine( "After the contacts:");
        Print( board, sound);
        Scene.Steps( 120);
        Console.WriteLine( "After 120 frames:");
        Print( board, sound);

        // As the stop button would.
        Common.Shared.m_isPlay = false;
        board.m_Manager.Set_Play_StaticObject( false);
        board.m_Manager.CandyReset();
        Console.WriteLine( "Stopped, block body " + board.m_Block.bodyType + ":");
        Print( board, sound);
    }
}
