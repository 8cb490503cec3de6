/*
 * Checks the game's sound manager, stage-select screen and board pieces through xUnit. Every test
 * class derives from World, whose constructor clears the host, resets the shared play flag and
 * scene type, and builds the persistent objects, handing back the SoundManager. A test then builds
 * a scene, calls Host.Step so start-up code runs, and drives it by direct calls, Scene.Touch
 * contacts and Scene.Steps frames. After that it asserts on component state, saved data and which
 * effect clips are playing. Parallel runs are switched off because tests share static state such
 * as Common.Shared, DataManager.Shared and Physics2D.gravity.
 */
using System.Linq;
using COMMON;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true)]

// Each test starts on an empty world holding the objects that live across scenes.
public abstract class World {
    /// <summary>
    /// Sound manager built by Scene.Persistent for this test. Tests read its mixer, its music
    /// source and its pool of effect sources.
    /// </summary>
    protected readonly SoundManager m_Sound;

    /// <summary>
    /// Host.Clear comes first so objects from the previous test are gone before the fresh
    /// persistent set is built. Common.Shared outlives each test, so its play flag and scene type
    /// are put back by hand: editing mode, on stage select.
    /// </summary>
    protected World() {
        Host.Clear();
        Common.Shared.m_isPlay = false;
        Common.Shared.m_CurSceneType = eSceneType.eStageSelect;
        m_Sound = Scene.Persistent();
    }

    /// <summary>
    /// Names of the clips on effect sources that are busy, in pool order. Assert.Equal against an
    /// array therefore checks which sounds play and the order of the sources holding them.
    /// </summary>
    protected string[] Playing() {
        return m_Sound.m_SE_AudioSourceList.Where( s => s.isPlaying).Select( s => s.clip.name).ToArray();
    }

    /// <summary>
    /// Writes keys Stage{stage}_1 up to Stage{stage}_{missions}, each with value "3". For example,
    /// SaveStars(1, 24) writes Stage1_1 through Stage1_24, which the stage test reads as 24 × 3 =
    /// 72 stars.
    /// </summary>
    protected static void SaveStars( int _stage, int _missions) {
        for (int i = 1; i <= _missions; i++) {
            DataManager.Shared.Save_Data( "Stage" + _stage + "_" + i, "3");
        }
    }

    // A board in play, as the play button leaves it.
    protected Scene.Board Play() {
        // Host.Step runs start-up while still in editing mode. Only then are the play flag raised
        // and the pieces switched to play.
        Scene.Board board = Scene.Build_Board();
        Host.Step();
        Common.Shared.m_isPlay = true;
        board.m_Manager.Set_Play_StaticObject( true);
        return board;
    }
}

public class SoundTests : World {

    /// <summary>
    /// On a first start with nothing saved, both settings come up on and are saved as "True".
    /// Turning music off is expected to set the mixer's BGM_Volume to -80 and save "False".
    /// </summary>
    [Fact]
    public void Settings_default_to_on_and_save_each_choice() {
        Host.Step();
        Assert.True( m_Sound.IsBGM());
        Assert.True( m_Sound.IsEffect());
        Assert.Equal( "True", DataManager.Shared.Load_Data( "BGM_Sound"));
        Assert.Equal( "True", DataManager.Shared.Load_Data( "Effect_Sound"));

        m_Sound.BGM_Active( false);
        m_Sound.m_Mixer.GetFloat( "BGM_Volume", out float volume);
        Assert.Equal( -80f, volume);
        Assert.False( m_Sound.IsBGM());
        Assert.Equal( "False", DataManager.Shared.Load_Data( "BGM_Sound"));
    }

    [Fact]
    public void Settings_saved_off_start_off() {
        // Saved before Host.Step so that start-up reads them.
        DataManager.Shared.Save_Data( "BGM_Sound", "False");
        DataManager.Shared.Save_Data( "Effect_Sound", "False");
        Host.Step();
        Assert.False( m_Sound.IsBGM());
        Assert.False( m_Sound.IsEffect());
    }

    [Fact]
    public void Music_plays_its_clip() {
        // No Host.Step here: the music calls are expected to work before start-up has run.
        m_Sound.Play_MainMenu_BGM();
        Assert.Same( m_Sound.m_MainMenuBGM, m_Sound.m_BGM_AudioSource.clip);
        m_Sound.Play_InGame_BGM();
        Assert.Same( m_Sound.m_InGameBGM, m_Sound.m_BGM_AudioSource.clip);
        Assert.True( m_Sound.m_BGM_AudioSource.isPlaying);
    }

    [Fact]
    public void Effects_go_round_the_pool() {
        // Five effects on top of the start sound leave four playing, listed in this order. The
        // collision is not among them, and the second source loops.
        Host.Step();    // Start plays the looping circle sound
        m_Sound.Play_SE( eSE.eSE_Circle);
        m_Sound.Play_SE( eSE.eSE_Gravity);
        m_Sound.Play_SE( eSE.eSE_Piano_1);
        m_Sound.Play_SE( eSE.eSE_SpeedArea);
        m_Sound.Play_SE( eSE.eSE_InGame_Collision);
        Assert.Equal( new[] { "eSE_SpeedArea", "eSE_Circle", "eSE_Gravity", "eSE_Piano_1" }, Playing());
        Assert.True( m_Sound.m_SE_AudioSourceList[1].loop);

        // The one-second effects end and the loop goes on, so the next free source takes the effect.
        Scene.Steps( 60);
        m_Sound.Play_SE( eSE.eSE_InGame_Collision);
        Assert.Equal( new[] { "eSE_Circle", "eSE_InGame_Collision" }, Playing());

        // Reset_Sound is expected to stop every source, clear every loop flag and set every volume
        // back to 1, so the pool starts plain.
        m_Sound.Reset_Sound();
        Assert.Empty( Playing());
        Assert.All( m_Sound.m_SE_AudioSourceList, s => Assert.False( s.loop));
        Assert.All( m_Sound.m_SE_AudioSourceList, s => Assert.Equal( 1f, s.volume));
    }
}

public class StageSelectTests : World {

    [Fact]
    public void Buttons_count_stars_and_dim_locked_stages() {
        // 24 missions at 3 stars each gives the 72 that stage 1 shows, in both the label and its
        // shadow. A full stage shows the gold object and hides the plain one.
        SaveStars( 1, 24);
        DataManager.Shared.Save_Data( "Stage2_1", "2");
        DataManager.Shared.Save_Data( "Stage2_3", "3");    // after a gap: not counted
        Scene.StageScreen screen = Scene.Build_StageSelect();
        Host.Step();

        StageSelect stage1 = screen.m_Buttons[0];
        Assert.Equal( "X 72", stage1.m_Count.text);
        Assert.Equal( "X 72", stage1.m_ShadowCount.text);
        Assert.True( stage1.m_Stage_Gold_Obj.activeSelf);
        Assert.False( stage1.m_Stage_Obj.activeSelf);
        // Only Stage2_1 counts, so stage 2 shows 2 stars and its plain object. Stage 2 is drawn at
        // full alpha and stage 3 at 0.5, which is the dimmed, locked look.
        Assert.Equal( "X 2", screen.m_Buttons[1].m_Count.text);
        Assert.True( screen.m_Buttons[1].m_Stage_Obj.activeSelf);
        Assert.Equal( 1f, screen.m_Buttons[1].m_Button.GetComponent<UI2DSprite>().color.a);
        Assert.Equal( 0.5f, screen.m_Buttons[2].m_Button.GetComponent<UI2DSprite>().color.a);
    }

    [Fact]
    public void Mission_select_shows_the_current_stage_art() {
        // On mission select every button shows the current stage. m_StageIndex 4 picks entry 3 of
        // both image lists, because the index counts from 1 and the lists from 0. The shadow
        // shares the main sprite.
        Common.Shared.m_CurSceneType = eSceneType.eMissionSelect;
        Common.Shared.m_StageIndex = 4;
        StageSelect button = Scene.Build_StageSelect().m_Buttons[0];
        Host.Step();

        UI2DSprite image = button.m_Button.GetComponent<UI2DSprite>();
        Assert.Same( button.m_StageImageList[3], image.sprite2D);
        Assert.Equal( 104, image.width);
        Assert.Same( image.sprite2D, button.m_Shadow.GetComponent<UI2DSprite>().sprite2D);
        Assert.Same( button.m_StageGoldImageList[3], button.m_Stage_Gold_Image.GetComponent<UI2DSprite>().sprite2D);
    }

    [Fact]
    public void Buttons_open_mission_select_or_the_unlock_popup() {
        // With 60 stars in stage 1, stage 3 stays locked. Its button opens the unlock popup titled
        // "Stage 3" and loads nothing.
        SaveStars( 1, 20);
        Scene.StageScreen screen = Scene.Build_StageSelect();
        Host.Step();

        screen.m_Buttons[2].Play();
        Assert.True( screen.m_Popup.gameObject.activeSelf);
        Assert.Equal( "Stage 3", screen.m_Popup.m_StageLabel.text);
        Assert.Null( Host.loadedScene);

        // An open stage loads mission select, stores its 1-based number and sets the mission index
        // back to 0 from the 5 placed here.
        Common.Shared.m_MissionIndex = 5;
        screen.m_Buttons[1].Play();
        Assert.Equal( "MissionSelect", Host.loadedScene);
        Assert.Equal( 2, Common.Shared.m_StageIndex);
        Assert.Equal( 0, Common.Shared.m_MissionIndex);

        // Even after a change back to stage select has been requested, the first button still
        // loads mission select and records that scene type.
        UI_SceneChange.Shared.Set_SceneChange( eSceneType.eStageSelect);
        screen.m_Buttons[0].Play();
        Assert.Equal( "MissionSelect", Host.loadedScene);
        Assert.Equal( eSceneType.eMissionSelect, Common.Shared.m_CurSceneType);
    }

    [Fact]
    public void Screen_moves_to_title_and_mission_select() {
        // Pressed before the stage-select screen exists, the key has no handler, so loadedScene
        // stays null.
        Host.PressKey( KeyCode.Escape);
        Host.Step();
        Assert.Null( Host.loadedScene);    // the back key does nothing before stage select starts

        Scene.StageScreen screen = Scene.Build_StageSelect();
        Host.Step();
        screen.m_Manager.Play();
        Assert.Equal( "MissionSelect", Host.loadedScene);
        screen.m_Manager.Back();
        Assert.Equal( "Title", Host.loadedScene);
        // After Play has loaded mission select, Escape acts like Back and loads the title.
        screen.m_Manager.Play();
        Host.PressKey( KeyCode.Escape);
        Host.Step();
        Assert.Equal( "Title", Host.loadedScene);
    }
}

public class BoardTests : World {

    [Fact]
    public void Play_and_stop_switch_the_pieces() {
        // In play, the speed area, the circle collider, the slider area and the spin collider are
        // off, and the slider's and spin's normal colliders sit on layer 0.
        Scene.Board board = Play();
        Assert.False( board.m_SpeedArea.enabled);
        Assert.False( board.m_Circle.m_CircleCollider2D.enabled);
        Assert.False( board.m_Slider.m_SliderAreaCollider.activeSelf);
        Assert.Equal( 0, board.m_Slider.m_NormalCollider.gameObject.layer);
        Assert.False( board.m_Spin.m_Collider.activeSelf);
        Assert.Equal( 0, board.m_Spin.m_SpinNormal.layer);

        board.m_Block.transform.localPosition = new Vector3( 1f, 2f, 0f);
        board.m_Block.velocity = new Vector2( 3f, 0f);
        board.m_Block.angularVelocity = 5f;
        // Sounds are cleared first so Playing shows only what the stop starts.
        m_Sound.Reset_Sound();
        // Stopping is expected to make the block kinematic, zero both velocities and put it back
        // at local zero. It also turns the editing colliders back on, restarts the circle sound
        // and puts the named layers back.
        board.m_Manager.Set_Play_StaticObject( false);
        Assert.Equal( RigidbodyType2D.Kinematic, board.m_Block.bodyType);
        Assert.Equal( Vector2.zero, board.m_Block.velocity);
        Assert.Equal( 0f, board.m_Block.angularVelocity);
        Assert.Equal( Vector3.zero, board.m_Block.transform.localPosition);
        Assert.True( board.m_SpeedArea.enabled);
        Assert.True( board.m_Circle.m_CircleCollider2D.enabled);
        Assert.Equal( new[] { "eSE_Circle" }, Playing());
        Assert.True( board.m_Slider.m_SliderAreaCollider.activeSelf);
        Assert.Equal( LayerMask.NameToLayer( "SliderNormal"), board.m_Slider.m_NormalCollider.gameObject.layer);
        Assert.True( board.m_Spin.m_Collider.activeSelf);
        Assert.Equal( LayerMask.NameToLayer( "SpinNormalCollider"), board.m_Spin.m_SpinNormal.layer);

        board.m_Manager.Set_Play_StaticObject( true);
        Assert.Equal( RigidbodyType2D.Dynamic, board.m_Block.bodyType);
    }

    [Fact]
    public void Slider_motor_coasts_then_turns() {
        // The motor starts at speed 1. By 45 frames it is off and coasting, and by 55 it is on
        // again at -1, turned the other way.
        SliderJoint2D joint = Play().m_Slider.m_SliderJoint2D;
        Assert.Equal( 1f, joint.motor.motorSpeed);
        Scene.Steps( 45);
        Assert.False( joint.useMotor);
        Scene.Steps( 10);
        Assert.True( joint.useMotor);
        Assert.Equal( -1f, joint.motor.motorSpeed);
    }

    [Fact]
    public void Stars_are_collected_turned_and_reset() {
        // The star ignores the marble and is taken only by the player.
        Scene.Board board = Play();
        Scene.Touch( board.m_Star, board.m_Marble);
        Assert.True( board.m_Star.gameObject.activeSelf);
        Scene.Touch( board.m_Star, board.m_Player);
        Assert.False( board.m_Star.gameObject.activeSelf);

        // With gravity pointing up, GravityRotation turns the star to 180 degrees. CandyReset
        // shows it again with its angles back at zero.
        Physics2D.gravity = new Vector2( 0f, 9.81f);
        board.m_Star.GravityRotation();
        Assert.Equal( 180f, board.m_Star.transform.localEulerAngles.z);
        board.m_Manager.CandyReset();
        Assert.True( board.m_Star.gameObject.activeSelf);
        Assert.Equal( Vector3.zero, board.m_Star.transform.localEulerAngles);
    }

    [Fact]
    public void Portals_move_marbles_to_their_link_and_close() {
        Scene.Board board = Play();
        // Entering portal A turns off the colliders of the linked portal B and of the marble.
        // After 120 frames the marble is at B, back to its scale, collider on and dynamic. Both
        // portals are then inactive, with B's shadow shrunk to zero.
        Scene.Touch( board.m_PortalA, board.m_Marble);
        Assert.False( board.m_PortalB.GetComponent<CircleCollider2D>().enabled);
        Assert.False( board.m_Marble.GetComponent<CircleCollider2D>().enabled);
        Scene.Steps( 120);
        Assert.Equal( board.m_PortalB.transform.position, board.m_Marble.transform.position);
        Assert.Equal( 1.357547f, board.m_Marble.transform.localScale.x);
        Assert.True( board.m_Marble.GetComponent<CircleCollider2D>().enabled);
        Assert.Equal( RigidbodyType2D.Dynamic, board.m_Marble.GetComponent<Rigidbody2D>().bodyType);
        Assert.False( board.m_PortalA.gameObject.activeInHierarchy);
        Assert.False( board.m_PortalB.gameObject.activeInHierarchy);
        Assert.Equal( Vector3.zero, board.m_PortalB.m_Shadow_Transform.localScale);

        // A stop reopens both portals, with B back at scale 0.8 and collider on. Travel also works
        // from B to A with the player.
        board.m_Manager.Set_Play_StaticObject( false);
        Assert.True( board.m_PortalA.gameObject.activeInHierarchy);
        Assert.Equal( 0.8f, board.m_PortalB.transform.localScale.x);
        Assert.True( board.m_PortalB.GetComponent<CircleCollider2D>().enabled);

        Scene.Touch( board.m_PortalB, board.m_Player);
        Assert.False( board.m_PortalA.GetComponent<CircleCollider2D>().enabled);
        Scene.Steps( 120);
        Assert.Equal( board.m_PortalA.transform.position, board.m_Player.transform.position);

        // A stop in the middle of a teleport ends it and gives the marble back whole.
        board.m_Manager.Set_Play_StaticObject( false);
        board.m_Manager.Set_Play_StaticObject( true);
        Scene.Touch( board.m_PortalA, board.m_Marble);
        Scene.Steps( 5);
        board.m_Manager.Set_Play_StaticObject( false);
        Scene.Steps( 120);
        Assert.Equal( new Vector3( -2f, 1f, 0f), board.m_Marble.transform.position);
        Assert.Equal( 1.357547f, board.m_Marble.transform.localScale.x);
        Assert.True( board.m_Marble.GetComponent<CircleCollider2D>().enabled);
        Assert.True( board.m_Marble.GetComponent<Rigidbody2D>().simulated);
    }

    [Fact]
    public void Gravity_switch_flips_gravity_and_holds_marbles() {
        Scene.Board board = Scene.Build_Board();
        Host.Step();
        Scene.Touch( board.m_GravitySwitch, board.m_Player);
        Assert.Equal( -9.81f, Physics2D.gravity.y);    // not armed while editing

        Common.Shared.m_isPlay = true;
        // In play the switch's m_Collider object is hidden. A second touch leaves gravity flipped
        // only once: still 9.81, not back to -9.81.
        board.m_Manager.Set_Play_StaticObject( true);
        Assert.False( board.m_GravitySwitch.m_Collider.activeSelf);
        Scene.Touch( board.m_GravitySwitch, board.m_Player);
        Scene.Touch( board.m_GravitySwitch, board.m_Player);
        Assert.Equal( 9.81f, Physics2D.gravity.y);
        // The flip moves the die line from -6 to 6, turns the star to 180 degrees, shows the
        // gravity effect with modifier -3 and plays the gravity sound.
        Assert.Equal( 6f, board.m_DieLine.localPosition.y);
        Assert.Equal( 180f, board.m_Star.transform.localEulerAngles.z);
        Assert.True( board.m_GravitySwitch.m_GravityEffect.gameObject.activeSelf);
        Assert.Equal( -3f, board.m_GravitySwitch.m_GravityEffect.main.gravityModifier);
        Assert.Contains( "eSE_Gravity", Playing());

        // Marble and player are held out of simulation for a short time. By 60 frames they run
        // again, the player dynamic, with the shared effect flag cleared.
        Rigidbody2D marble = board.m_Marble.GetComponent<Rigidbody2D>();
        Scene.Steps( 5);
        Assert.False( marble.simulated);
        Assert.False( board.m_Player.GetComponent<Rigidbody2D>().simulated);
        Scene.Steps( 55);
        Assert.True( marble.simulated);
        Assert.Equal( RigidbodyType2D.Dynamic, board.m_Player.GetComponent<Rigidbody2D>().bodyType);
        Assert.False( Common.Shared.m_isGravityEffect);

        // A stop puts gravity, the die line, the effect and the switch collider back as they were
        // before the flip.
        board.m_Manager.Set_Play_StaticObject( false);
        Assert.Equal( -9.81f, Physics2D.gravity.y);
        Assert.Equal( -6f, board.m_DieLine.localPosition.y);
        Assert.False( board.m_GravitySwitch.m_GravityEffect.gameObject.activeSelf);
        Assert.True( board.m_GravitySwitch.m_Collider.activeSelf);
    }

    [Fact]
    public void Piano_key_lights_and_plays_its_note() {
        // A star does not light the key. A marble sets the first piano entry to the key's colour,
        // shows its particle and plays note 1. A stop puts back white and hides the particle.
        Scene.Board board = Play();
        Scene.Touch( board.m_Key, board.m_Star);
        Assert.Equal( Color.white, board.m_Piano.m_PianoList[0].color);
        Scene.Touch( board.m_Key, board.m_Marble);
        Assert.Equal( board.m_Key.m_Color, board.m_Piano.m_PianoList[0].color);
        Assert.True( board.m_Key.m_Particle.activeSelf);
        Assert.Contains( "eSE_Piano_1", Playing());

        board.m_Manager.Set_Play_StaticObject( false);
        Assert.Equal( Color.white, board.m_Piano.m_PianoList[0].color);
        Assert.False( board.m_Key.m_Particle.activeSelf);
    }

    [Fact]
    public void Switch_press_hides_the_point_until_stop() {
        // In play the switch's box collider is on. A marble press hides the point and lowers the
        // switch to y 0.04.
        Scene.Board board = Play();
        Assert.True( board.m_Switch.GetComponent<BoxCollider2D>().enabled);
        Scene.Touch( board.m_Switch, board.m_Marble);
        Assert.False( board.m_Switch.m_SwitchObject.m_Point.activeSelf);
        Assert.Equal( 0.04f, board.m_Switch.transform.localPosition.y);

        // A stop raises the switch to 0.13, shows the point, turns the box collider off and shows
        // m_Collider.
        board.m_Manager.Set_Play_StaticObject( false);
        Assert.True( board.m_Switch.m_SwitchObject.m_Point.activeSelf);
        Assert.Equal( 0.13f, board.m_Switch.transform.localPosition.y);
        Assert.False( board.m_Switch.GetComponent<BoxCollider2D>().enabled);
        Assert.True( board.m_Switch.m_Collider.activeSelf);
    }

    [Fact]
    public void Dominoes_and_hinge_go_back_on_stop() {
        Scene.Board board = Play();
        // The second domino and the hinge are moved and turned by hand. A marble hitting the
        // domino plays only the collision sound.
        Transform domino = board.m_Domino.m_DominoList[1];
        domino.localPosition = new Vector3( 3f, -1f, 0f);
        domino.localEulerAngles = new Vector3( 0f, 0f, 90f);
        board.m_L_90_Left.m_HingeObject.localEulerAngles = new Vector3( 0f, 0f, 45f);
        m_Sound.Reset_Sound();
        Scene.Touch( domino, board.m_Marble);
        Assert.Equal( new[] { "eSE_InGame_Collision" }, Playing());

        // A stop is expected to put the domino back at local (0.5, 0, 0) with zero angles and to
        // straighten the hinge.
        board.m_Manager.Set_Play_StaticObject( false);
        Assert.Equal( new Vector3( 0.5f, 0f, 0f), domino.localPosition);
        Assert.Equal( Vector3.zero, domino.localEulerAngles);
        Assert.Equal( Vector3.zero, board.m_L_90_Left.m_HingeObject.localEulerAngles);
    }

    [Fact]
    public void Marble_contacts_sound_for_named_parts_while_playing() {
        // The marble's contact handlers are called by name. In editing mode a switch trigger makes
        // no sound.
        Scene.Board board = Scene.Build_Board();
        Host.Step();
        m_Sound.Reset_Sound();
        GameObject marble = board.m_Marble.gameObject;
        marble.SendMessage( "OnTriggerEnter2D", board.m_Switch.GetComponent<Collider2D>());
        Assert.Empty( Playing());

        // In play only some contacts sound. A star trigger and a collision with an object named
        // Wall stay silent. The speed area and an object named L_Curve play their sounds, in the
        // order they were hit.
        Common.Shared.m_isPlay = true;
        marble.SendMessage( "OnTriggerEnter2D", board.m_Star.GetComponent<Collider2D>());
        marble.SendMessage( "OnCollisionEnter2D", new Collision2D( Scene.Make( "Wall")));
        Assert.Empty( Playing());
        marble.SendMessage( "OnTriggerEnter2D", board.m_SpeedArea);
        marble.SendMessage( "OnCollisionEnter2D", new Collision2D( Scene.Make( "L_Curve")));
        Assert.Equal( new[] { "eSE_SpeedArea", "eSE_InGame_Collision" }, Playing());
    }
}
