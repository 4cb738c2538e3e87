/*
 * Pairs a sound name with a playback volume and defines one shared static entry for each music
 * track and sound effect. BGM entries cover screens, stages and results, and SE entries cover UI,
 * gameplay and map events. Each entry is a single static instance, so any change to its fields is
 * seen by every user of that entry.
 */
using System;

public class SoundData
{
    /// <summary>
    /// Stores the name and volume exactly as given, with no checks. Volumes in this table range
    /// from 0.25 to 0.75.
    /// </summary>
    public SoundData( string n, float v )
    {
        sName = n;
        volume = v;
    }

    /* BGM */
    public string sName;
    /// <summary>
    /// Public and not readonly, like sName, so it can be reassigned after construction.
    /// </summary>
    public float volume;
    /// <summary>
    /// Music for the map, weapon and bat selection screens. The bat selection track is the quietest
    /// of the three, at 0.4.
    /// </summary>
    public static SoundData BGM_MAP = new SoundData( "That's How We Do", 0.5f );
    public static SoundData BGM_WEAPON = new SoundData( "Plucked Away", 0.6f );
    public static SoundData BGM_BATSELECT = new SoundData( "Night On The Town", 0.4f );

    /// <summary>
    /// Stage music entries numbered 1 to 11, set at volumes between 0.3 and 0.6.
    /// </summary>
    public static SoundData BGM_STAGE1 = new SoundData( "Funk It", 0.5f );
    public static SoundData BGM_STAGE2 = new SoundData( "pop03_topix", 0.5f );
    public static SoundData BGM_STAGE3 = new SoundData( "china04_Shanghai Peach", 0.4f );
    public static SoundData BGM_STAGE4 = new SoundData( "TOKYO04_Night cruise", 0.4f );
    public static SoundData BGM_STAGE5 = new SoundData( "pop01_old man", 0.6f );
    public static SoundData BGM_STAGE6 = new SoundData( "Ba-Roke Looping", 0.4f );
    public static SoundData BGM_STAGE7 = new SoundData( "pop05_teenager", 0.3f );
    public static SoundData BGM_STAGE8 = new SoundData( "Spooked", 0.6f );
    public static SoundData BGM_STAGE9 = new SoundData( "FAM_80s Technology 4 The New Millennium", 0.6f );
    public static SoundData BGM_STAGE10 = new SoundData( "Into The Void", 0.6f );
    public static SoundData BGM_STAGE11 = new SoundData( "Forever", 0.6f );

    /// <summary>
    /// Result screen music, with separate tracks for a win and a loss, both at 0.6.
    /// </summary>
    public static SoundData BGM_SCORE_WIN = new SoundData( "Finish Line", 0.6f );
    public static SoundData BGM_SCORE_LOSE = new SoundData( "Lazy Day", 0.6f );


    /* SE */

    public static SoundData SE_UI_COMMON_BUTTON_NORMAL = new SoundData( "UI_Beep_Double_Quick_stereo", 0.75f );
    /// <summary>
    /// Common UI sounds. SE_UI_COMMON_BUTTON_NORMAL just above uses the same name and volume as
    /// SE_UI_MAP_SELECT, but the two are separate objects.
    /// </summary>
    public static SoundData SE_UI_COMMON_BUTTON_DECIDE = new SoundData( "UI_Animate_Clean_Beeps_Appear_stereo", 0.75f );
    public static SoundData SE_UI_COMMON_WINDOW_OPEN = new SoundData( "UI_Animate_Hi-Pitch_Appear_stereo", 0.75f );
    public static SoundData SE_UI_COMMON_WINDOW_CLOSE = new SoundData( "UI_Animate_Hi-Pitch_Disappear_stereo", 0.75f );

    /// <summary>
    /// Reuses the common button sound's name, so a change to one entry's volume does not carry over
    /// to the other.
    /// </summary>
    public static SoundData SE_UI_MAP_SELECT = new SoundData( "UI_Beep_Double_Quick_stereo", 0.75f );
    public static SoundData SE_UI_MAP_STAGE_UNLOCK = new SoundData( "PUZZLE_Success_Brass_Fanfare_Bright_Wet_stereo", 0.75f );
    /// <summary>
    /// The map tab, weapon select and bat select entries share one name at 0.75 but stay
    /// independent instances.
    /// </summary>
    public static SoundData SE_UI_MAP_TAB = new SoundData( "UI_Beep_Single_Saw_Brighter_stereo", 0.75f );

    public static SoundData SE_UI_WEAPON_SELECT = new SoundData( "UI_Beep_Single_Saw_Brighter_stereo", 0.75f );
    /// <summary>
    /// Weapon buy and level-up sounds. Level-up plays quieter, at 0.5.
    /// </summary>
    public static SoundData SE_UI_WEAPON_BUY = new SoundData( "buy", 0.75f );
    public static SoundData SE_UI_WEAPON_LEVELUP = new SoundData( "PowUp_01", 0.5f );

    public static SoundData SE_UI_BAT_SELECT = new SoundData( "UI_Beep_Single_Saw_Brighter_stereo", 0.75f );

    /// <summary>
    /// Uses the same name as SE_MAP_STAMINA_GET but at 0.25 instead of 0.3, and it is the quietest
    /// entry in the table.
    /// </summary>
    public static SoundData SE_UI_RESULT_STARGET = new SoundData( "PUZZLE_Success_Bright_Voice_Two_Note_Fast_Delay_stereo", 0.25f );
    /// <summary>
    /// SP, P, G1, G2, B, X1 and X2 result entries. G1 and G2 match in both name and volume, and P,
    /// X1 and COIN_COUNT share a name.
    /// </summary>
    public static SoundData SE_UI_RESULT_SP = new SoundData( "UI_Beep_Single_Clean_Smoth_stereo", 0.75f );
    public static SoundData SE_UI_RESULT_P = new SoundData( "UI_Beep_Single_Clean_stereo", 0.75f );
    public static SoundData SE_UI_RESULT_G1 = new SoundData( "UI_Beep_Single_Clean_Dark_stereo", 0.75f );
    public static SoundData SE_UI_RESULT_G2 = new SoundData( "UI_Beep_Single_Clean_Dark_stereo", 0.75f );
    public static SoundData SE_UI_RESULT_B = new SoundData( "UI_Beep_Single_Dirty_Distinct_stereo", 0.75f );
    public static SoundData SE_UI_RESULT_X1 = new SoundData( "UI_Beep_Single_Clean_stereo", 0.75f );
    public static SoundData SE_UI_RESULT_X2 = new SoundData( "UI_Beep_Single_Dirty_Short_stereo", 0.75f );
    public static SoundData SE_UI_RESULT_COIN_COUNT = new SoundData( "UI_Beep_Single_Clean_stereo", 0.75f );
    /// <summary>
    /// Coin decide plays at 0.5, below the other result beeps.
    /// </summary>
    public static SoundData SE_UI_RESULT_COIN_DECIDE = new SoundData( "PUZZLE_Success_Keys_Four_Note_Fast_Wet_Delay_stereo", 0.5f );
    public static SoundData SE_UI_RESULT_HIGHSCORE = new SoundData( "MUSIC_EFFECT_Orchestral_Brass_Positive_01_stereo", 0.75f );


    /// <summary>
    /// In-game UFO sounds. The damage entries use the same SP, P, G1 and G2 suffixes as the result
    /// entries but with their own names.
    /// </summary>
    public static SoundData SE_GAME_UFO_LIGHTUP = new SoundData( "ufo_appear", 0.5f );
    public static SoundData SE_GAME_UFO_DAMAGE_SP = new SoundData( "EXPLOSION_Long_Impact_Explosion_stereo", 0.75f );
    public static SoundData SE_GAME_UFO_DAMAGE_P = new SoundData( "EXPLOSION_Long_Bright_with_Smooth_Tail_stereo", 0.75f );
    public static SoundData SE_GAME_UFO_DAMAGE_G1 = new SoundData( "EXPLOSION_Short_Bright_Kickback_stereo", 0.75f );
    public static SoundData SE_GAME_UFO_DAMAGE_G2 = new SoundData( "EXPLOSION_Subtle_Dark_stereo", 0.75f );
    public static SoundData SE_GAME_UFO_EXPLOSION_BEFORE = new SoundData( "NUCLEAR_Burning_Air_loop_stereo", 0.75f );
    public static SoundData SE_GAME_UFO_EXPLOSION = new SoundData( "EXPLOSION_Long_Two_Stage_Burning_then_Smooth_Short_Tail_stereo", 0.75f );
    
    
    /// <summary>
    /// Win and lose sounds for the end of a play, both at 0.5.
    /// </summary>
    public static SoundData SE_GAME_WIN = new SoundData( "MUSIC_EFFECT_Space_Synth_Positive_01_stereo", 0.5f );
    public static SoundData SE_GAME_LOSE = new SoundData( "MUSIC_EFFECT_Solo_Xylophone_Negative_09_stereo", 0.5f );
    
    
    /// <summary>
    /// Numbered enemy throw sounds. Most play at 0.75, with entries 4 and 6 at 0.5.
    /// </summary>
    public static SoundData SE_GAME_ENEMY_THROW_1 = new SoundData( "BLASTER_Deep_Muffled_stereo", 0.75f );
    public static SoundData SE_GAME_ENEMY_THROW_2 = new SoundData( "BLASTER_Large_Short_stereo", 0.75f );
    public static SoundData SE_GAME_ENEMY_THROW_3 = new SoundData( "BLASTER_Charge_Up_Release_Fade_Plasma_stereo", 0.75f );
    public static SoundData SE_GAME_ENEMY_THROW_4 = new SoundData( "BLASTER_Sharp_Dropping_Tail_02_stereo", 0.5f );
    public static SoundData SE_GAME_ENEMY_THROW_5 = new SoundData( "FLYBY_Missile_02_Slow_mono", 0.75f );
    public static SoundData SE_GAME_ENEMY_THROW_6 = new SoundData( "BLASTER_Large_Fast_Kickback_stereo", 0.5f );
    public static SoundData SE_GAME_ENEMY_THROW_7 = new SoundData( "ROCKET_Launch_Deep_Short_mono", 0.75f );
    /// <summary>
    /// Entry 9 is the quietest throw sound, at 0.3.
    /// </summary>
    public static SoundData SE_GAME_ENEMY_THROW_9 = new SoundData( "MAGIC_SPELL_Metallic_Rain_Down_Subtle_stereo", 0.3f );
    public static SoundData SE_GAME_ENEMY_THROW_10 = new SoundData( "BLASTER_Sharp_Dropping_Tail_01_stereo", 0.75f );
    public static SoundData SE_GAME_ENEMY_THROW_11 = new SoundData( "BLASTER_Bright_Piercing_Pitch_Down_stereo", 0.75f );
    
    
    /// <summary>
    /// Batter sounds for swinging, for each hit suffix, for breaking and for a full SP gauge.
    /// </summary>
    public static SoundData SE_GAME_BATTER_BATTING = new SoundData( "SPACECRAFT_Drone_04_Noise_Oscillating_Passby_SS1_mono", 0.75f );
    public static SoundData SE_GAME_BATTER_HIT_P_SP = new SoundData( "IMPACT_Metal_Hit_Sheet_Metal_RR1_mono", 0.75f );
    public static SoundData SE_GAME_BATTER_HIT_SP = new SoundData( "EXPLOSION_Medium_Fade_Kickback_stereo", 0.6f );
    public static SoundData SE_GAME_BATTER_HIT_P = new SoundData( "EXPLOSION_Medium_Fast_with_Rock_Debris_stereo", 0.75f );
    public static SoundData SE_GAME_BATTER_HIT_G1 = new SoundData( "IMPACT_Metal_Tank_Stick_RR2_mono", 0.75f );
    public static SoundData SE_GAME_BATTER_HIT_G2 = new SoundData( "IMPACT_Brick_vs_Brick_RR1_mono", 0.75f );
    public static SoundData SE_GAME_BATTER_HIT_B_EXPLOSION = new SoundData( "EXPLOSION_Medium_Debris_stereo", 0.75f );
    public static SoundData SE_GAME_BATTER_BREAK = new SoundData( "ROBOTIC_Short_Burst_15_Digital_Worm_Lock_stereo", 0.6f );
    public static SoundData SE_GAME_BATTER_SP_FULL = new SoundData( "CHARGE_Servo_24_Semi_Up_500ms_stereo", 0.75f );


    /// <summary>
    /// Stamina pickup on the map.
    /// </summary>
    public static SoundData SE_MAP_STAMINA_GET = new SoundData( "PUZZLE_Success_Bright_Voice_Two_Note_Fast_Delay_stereo", 0.3f );
}
