/*
 * Shows a level-up choice between two bonuses, picks them at random, and reports the one the
 * player taps. Start reads the current level and hero from CardManager and the language from
 * GameValues, then shows each part of the popup on its own frozen Spine track. Each track is held
 * on one frame by its TrackTime, and SetLang must run first so the text frames match the language.
 * Update turns the first tap on either button into a click animation on track 8. A Complete
 * handler then chains that click into the "close" animation on track 0, reports the choice back to
 * CardManager and destroys the popup.
 */
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;
using Spine;

public class Lvlupmenu : MonoBehaviour
{
    /// <summary>
    /// Bonus ids reported through outBonus. MAX_HP to HP_ARMOR (1 to 7) are left-side results, and
    /// rolls of 1 to 4 are remapped onto them per hero.
    /// </summary>
    private const int MAX_HP = 1;
    private const int MAX_ARMOR = 2;
    private const int FULL_HP = 3;
    private const int BLOCK_CHANCE = 4;
    private const int FOOD_REGEN = 5;
    private const int UNDEAD_REGEN = 6;
    private const int HP_ARMOR = 7;
    /// <summary>
    /// Right-side results. Skill rolls 1, 2 and 3 are remapped to 8, 9 and 10 so they never collide
    /// with the left-side ids.
    /// </summary>
    private const int SKILL1 = 8;
    private const int SKILL2 = 9;
    private const int SKILL3 = 10;

    /// <summary>
    /// Hidden when the click animation finishes, just before the "close" animation starts.
    /// </summary>
    public GameObject back1;
    SkeletonAnimation skanim;
    /// <summary>
    /// Starts true and turns false on the first button tap, so only one choice is ever accepted.
    /// The Complete handler also reads it to tell that a click animation has played.
    /// </summary>
    bool canClose = true;
    /// <summary>
    /// Set once the "close" animation is started, so the later completion of track 0 reports the
    /// result and destroys the popup.
    /// </summary>
    bool needClose;
    int lvl;
    /// <summary>
    /// Holds the raw roll (1 to 4) during the reroll loop, then the remapped bonus id that is
    /// handed out if the left button is tapped.
    /// </summary>
    int leftBonus;
    /// <summary>
    /// Holds the raw skill roll (1 to 3), then SKILL1, SKILL2 or SKILL3.
    /// </summary>
    int rightBonus;
    /// <summary>
    /// Copy of the chosen side's bonus id, passed to CardManager.CloselvlupUI when the popup
    /// closes.
    /// </summary>
    int outBonus;
    /// <summary>
    /// Together with rightClick, decides whether the left or the right gold flag is reported on
    /// close.
    /// </summary>
    bool leftClick;
    bool rightClick;
    GameValues values;

    /// <summary>
    /// Every frame time in this class is (frame + 0.6) / 30, a point 0.6 into a frame of a 30 fps
    /// animation. For example, 4.6f / 30f is about 0.153 s, which shows frame 4. The fields without
    /// a suffix hold the frames for the active language, copied from the suffixed sets by SetLang.
    /// </summary>
    float left_frame1;
    float left_frame1_en = 4.6f / 30f;
    /// <summary>
    /// The "_2" fields are the gold variant of the same text. For most bonuses it sits 13 frames
    /// later (4.6 to 17.6).
    /// </summary>
    float left_frame1_2;
    float left_frame1_2_en = 17.6f / 30f;

    float left_frame2;
    float left_frame2_en = 5.6f / 30f;
    float left_frame2_2;
    float left_frame2_2_en = 18.6f / 30f;

    float left_frame3;
    float left_frame3_en = 4.6f / 30f;
    float left_frame3_2;
    float left_frame3_2_en = 17.6f / 30f;

    /// <summary>
    /// Only the left_frame4 group has no gold variant, and Start never uses a "_2" frame for it.
    /// </summary>
    float left_frame4;
    float left_frame4_en = 10.6f / 30f;

    float left_frame5;
    float left_frame5_en = 6.6f / 30f;
    float left_frame5_2;
    float left_frame5_2_en = 19.6f / 30f;

    float left_frame6;
    float left_frame6_en = 1.6f / 30f;
    float left_frame6_2;
    float left_frame6_2_en = 14.6f / 30f;

    float left_frame7;
    float left_frame7_en = 2.6f / 30f;
    float left_frame7_2;
    float left_frame7_2_en = 15.6f / 30f;

    /// <summary>
    /// Here the gold variant sits only one frame after the plain one (11.6 to 12.6), not 13.
    /// </summary>
    float left_frame8;
    float left_frame8_en = 11.6f / 30f;
    float left_frame8_2;
    float left_frame8_2_en = 12.6f / 30f;

    /// <summary>
    /// The "ua" set is the "en" set shifted by 23 frames. For example, left_frame1 moves from 4.6
    /// to 27.6.
    /// </summary>
    float left_frame1_ua = 27.6f / 30f;
    float left_frame1_2_ua = 40.6f / 30f;

    float left_frame2_ua = 28.6f / 30f;
    float left_frame2_2_ua = 41.6f / 30f;

    float left_frame3_ua = 27.6f / 30f;
    float left_frame3_2_ua = 40.6f / 30f;

    float left_frame4_ua = 33.6f / 30f;

    float left_frame5_ua = 29.6f / 30f;
    float left_frame5_2_ua = 42.6f / 30f;

    float left_frame6_ua = 24.6f / 30f;
    float left_frame6_2_ua = 37.6f / 30f;

    float left_frame7_ua = 25.6f / 30f;
    float left_frame7_2_ua = 38.6f / 30f;

    float left_frame8_ua = 34.6f / 30f;
    float left_frame8_2_ua = 35.6f / 30f;

    /// <summary>
    /// The "ru" set is the "en" set shifted by 46 frames, e.g. 4.6 to 50.6.
    /// </summary>
    float left_frame1_ru = 50.6f / 30f;
    float left_frame1_2_ru = 63.6f / 30f;

    float left_frame2_ru = 51.6f / 30f;
    float left_frame2_2_ru = 64.6f / 30f;

    float left_frame3_ru = 50.6f / 30f;
    float left_frame3_2_ru = 63.6f / 30f;

    float left_frame4_ru = 56.6f / 30f;

    float left_frame5_ru = 52.6f / 30f;
    float left_frame5_2_ru = 65.6f / 30f;

    float left_frame6_ru = 47.6f / 30f;
    float left_frame6_2_ru = 60.6f / 30f;

    float left_frame7_ru = 48.6f / 30f;
    float left_frame7_2_ru = 61.6f / 30f;

    float left_frame8_ru = 57.6f / 30f;
    float left_frame8_2_ru = 58.6f / 30f;

    // right side
    float right16;
    /// <summary>
    /// Right-side text frames are named after their "en" frame number. The same frame can serve
    /// more than one hero and skill; right16, for instance, is used by heroes 1, 4 and 5.
    /// </summary>
    float right16_en = 16.6f / 30f;

    float right20;
    float right20_en = 20.6f / 30f;

    float right7;
    float right7_en = 7.6f / 30f;

    /// <summary>
    /// right0_en is never given a value, so it stays 0, which is the start of frame 0 rather than
    /// 0.6 into it.
    /// </summary>
    float right0_en;
    float right0;

    float right22;
    float right22_en = 22.6f / 30f;

    float right17;
    float right17_en = 17.6f / 30f;

    float right21;
    float right21_en = 21.6f / 30f;

    float right9;
    float right9_en = 9.6f / 30f;

    float right4;
    float right4_en = 4.6f / 30f;

    float right3;
    float right3_en = 3.6f / 30f;

    float right8;
    float right8_en = 8.6f / 30f;

    float right13;
    float right13_en = 13.6f / 30f;

    /// <summary>
    /// The "ua" right frames are the "en" numbers plus 23, e.g. right16 becomes 39.6.
    /// </summary>
    float right16_ua = 39.6f / 30f;

    float right20_ua = 43.6f / 30f;

    float right7_ua = 30.6f / 30f;

    float right0_ua = 23.6f / 30f;
    
    float right22_ua = 45.6f / 30f;

    float right17_ua = 40.6f / 30f;

    float right21_ua = 44.6f / 30f;
    
    float right9_ua = 32.6f / 30f;
    
    float right4_ua = 27.6f / 30f;
    
    float right3_ua = 26.6f / 30f;
    
    float right8_ua = 31.6f / 30f;
    
    float right13_ua = 36.6f / 30f;

    /// <summary>
    /// The "ru" right frames are the "en" numbers plus 46, e.g. right16 becomes 62.6.
    /// </summary>
    float right16_ru = 62.6f / 30f;

    float right20_ru = 66.6f / 30f;
    
    float right7_ru = 53.6f / 30f;
    
    float right0_ru = 46.6f / 30f;
    
    float right22_ru = 68.6f / 30f;
    
    float right17_ru = 63.6f / 30f;
    
    float right21_ru = 67.6f / 30f;
    
    float right9_ru = 55.6f / 30f;
    
    float right4_ru = 50.6f / 30f;
    
    float right3_ru = 49.6f / 30f;
    
    float right8_ru = 54.6f / 30f;
    
    float right13_ru = 59.6f / 30f;

    /// <summary>
    /// Copies one language's frame set into the unsuffixed fields used by Start. It needs values to
    /// be assigned already. If cur_lang matches none of the branches, every unsuffixed field keeps
    /// its value, which is 0 when SetLang runs only from Start, so every text track would show the
    /// animation's first frame.
    /// </summary>
    void SetLang()
    {
        // "en", "ua" and "ru" copy from the preset fields above, while the later languages use
        // inline literals that follow the same layout.
        if (values.cur_lang == "en")
        {
            left_frame1 = left_frame1_en;
            left_frame1_2 = left_frame1_2_en;
            left_frame2 = left_frame2_en;
            left_frame2_2 = left_frame2_2_en;
            left_frame3 = left_frame3_en;
            left_frame3_2 = left_frame3_2_en;
            left_frame4 = left_frame4_en;
            left_frame5 = left_frame5_en;
            left_frame5_2 = left_frame5_2_en;
            left_frame6 = left_frame6_en;
            left_frame6_2 = left_frame6_2_en;
            left_frame7 = left_frame7_en;
            left_frame7_2 = left_frame7_2_en;
            left_frame8 = left_frame8_en;
            left_frame8_2 = left_frame8_2_en;

            right16 = right16_en;
            right20 = right20_en;
            right7 = right7_en;
            right0 = right0_en;
            right22 = right22_en;
            right17 = right17_en;
            right21 = right21_en;
            right9 = right9_en;
            right4 = right4_en;
            right3 = right3_en;
            right8 = right8_en;
            right13 = right13_en;
        }
        else if (values.cur_lang == "ua")
        {
            left_frame1 = left_frame1_ua;
            left_frame1_2 = left_frame1_2_ua;
            left_frame2 = left_frame2_ua;
            left_frame2_2 = left_frame2_2_ua;
            left_frame3 = left_frame3_ua;
            left_frame3_2 = left_frame3_2_ua;
            left_frame4 = left_frame4_ua;
            left_frame5 = left_frame5_ua;
            left_frame5_2 = left_frame5_2_ua;
            left_frame6 = left_frame6_ua;
            left_frame6_2 = left_frame6_2_ua;
            left_frame7 = left_frame7_ua;
            left_frame7_2 = left_frame7_2_ua;
            left_frame8 = left_frame8_ua;
            left_frame8_2 = left_frame8_2_ua;

            right16 = right16_ua;
            right20 = right20_ua;
            right7 = right7_ua;
            right0 = right0_ua;
            right22 = right22_ua;
            right17 = right17_ua;
            right21 = right21_ua;
            right9 = right9_ua;
            right4 = right4_ua;
            right3 = right3_ua;
            right8 = right8_ua;
            right13 = right13_ua;
        }
        else if (values.cur_lang == "ru")
        {
            left_frame1 = left_frame1_ru;
            left_frame1_2 = left_frame1_2_ru;
            left_frame2 = left_frame2_ru;
            left_frame2_2 = left_frame2_2_ru;
            left_frame3 = left_frame3_ru;
            left_frame3_2 = left_frame3_2_ru;
            left_frame4 = left_frame4_ru;
            left_frame5 = left_frame5_ru;
            left_frame5_2 = left_frame5_2_ru;
            left_frame6 = left_frame6_ru;
            left_frame6_2 = left_frame6_2_ru;
            left_frame7 = left_frame7_ru;
            left_frame7_2 = left_frame7_2_ru;
            left_frame8 = left_frame8_ru;
            left_frame8_2 = left_frame8_2_ru;

            right16 = right16_ru;
            right20 = right20_ru;
            right7 = right7_ru;
            right0 = right0_ru;
            right22 = right22_ru;
            right17 = right17_ru;
            right21 = right21_ru;
            right9 = right9_ru;
            right4 = right4_ru;
            right3 = right3_ru;
            right8 = right8_ru;
            right13 = right13_ru;
        }
        else if (values.cur_lang == "pl")
        {
            // The literals continue the 23-frame step per language. "pl" is "en" plus 69, so
            // left_frame1 is 4.6 + 69 = 73.6.
            left_frame1 = 73.6f / 30f;
            left_frame1_2 = 86.6f / 30f;

            left_frame2 = 74.6f / 30f;
            left_frame2_2 = 87.6f / 30f;

            left_frame3 = 73.6f / 30f;
            left_frame3_2 = 86.6f / 30f;

            left_frame4 = 79.6f / 30f;

            left_frame5 = 75.6f / 30f;
            left_frame5_2 = 88.6f / 30f;

            left_frame6 = 70.6f / 30f;
            left_frame6_2 = 83.6f / 30f;

            left_frame7 = 71.6f / 30f;
            left_frame7_2 = 84.6f / 30f;

            left_frame8 = 80.6f / 30f;
            left_frame8_2 = 81.6f / 30f;

            right16 = 85.6f / 30f;
            right20 = 89.6f / 30f;
            right7 = 76.6f / 30f;
            right0 = 69.6f / 30f;
            right22 = 91.6f / 30f;
            right17 = 86.6f / 30f;
            right21 = 90.6f / 30f;
            right9 = 78.6f / 30f;
            right4 = 73.6f / 30f;
            right3 = 72.6f / 30f;
            right8 = 77.6f / 30f;
            right13 = 82.6f / 30f;
        }
        else if (values.cur_lang == "sp")
        {
            // "sp" is "en" plus 92, e.g. right0 is 0 + 92 = 92.6 once the 0.6 offset is added.
            left_frame1 = 96.6f / 30f;
            left_frame1_2 = 109.6f / 30f;

            left_frame2 = 97.6f / 30f;
            left_frame2_2 = 110.6f / 30f;

            left_frame3 = 96.6f / 30f;
            left_frame3_2 = 109.6f / 30f;

            left_frame4 = 102.6f / 30f;

            left_frame5 = 98.6f / 30f;
            left_frame5_2 = 111.6f / 30f;

            left_frame6 = 93.6f / 30f;
            left_frame6_2 = 106.6f / 30f;

            left_frame7 = 94.6f / 30f;
            left_frame7_2 = 107.6f / 30f;

            left_frame8 = 103.6f / 30f;
            left_frame8_2 = 104.6f / 30f;

            right16 = 108.6f / 30f;
            right20 = 112.6f / 30f;
            right7 = 99.6f / 30f;
            right0 = 92.6f / 30f;
            right22 = 114.6f / 30f;
            right17 = 109.6f / 30f;
            right21 = 113.6f / 30f;
            right9 = 101.6f / 30f;
            right4 = 96.6f / 30f;
            right3 = 95.6f / 30f;
            right8 = 100.6f / 30f;
            right13 = 105.6f / 30f;
        }
        else if (values.cur_lang == "sb")
        {
            // "sb" is "en" plus 115, e.g. left_frame4 is 10.6 + 115 = 125.6.
            left_frame1 = 119.6f / 30f;
            left_frame1_2 = 132.6f / 30f;

            left_frame2 = 120.6f / 30f;
            left_frame2_2 = 133.6f / 30f;

            left_frame3 = 119.6f / 30f;
            left_frame3_2 = 132.6f / 30f;

            left_frame4 = 125.6f / 30f;

            left_frame5 = 121.6f / 30f;
            left_frame5_2 = 134.6f / 30f;

            left_frame6 = 116.6f / 30f;
            left_frame6_2 = 129.6f / 30f;

            left_frame7 = 117.6f / 30f;
            left_frame7_2 = 130.6f / 30f;

            left_frame8 = 126.6f / 30f;
            left_frame8_2 = 127.6f / 30f;

            right16 = 131.6f / 30f;
            right20 = 135.6f / 30f;
            right7 = 122.6f / 30f;
            right0 = 115.6f / 30f;
            right22 = 137.6f / 30f;
            right17 = 132.6f / 30f;
            right21 = 136.6f / 30f;
            right9 = 124.6f / 30f;
            right4 = 119.6f / 30f;
            right3 = 118.6f / 30f;
            right8 = 123.6f / 30f;
            right13 = 128.6f / 30f;
        }
        else if (values.cur_lang == "fn")
        {
            // "fn" is "en" plus 138.
            left_frame1 = 142.6f / 30f;
            left_frame1_2 = 155.6f / 30f;

            left_frame2 = 143.6f / 30f;
            left_frame2_2 = 156.6f / 30f;

            left_frame3 = 142.6f / 30f;
            left_frame3_2 = 155.6f / 30f;

            left_frame4 = 148.6f / 30f;

            left_frame5 = 144.6f / 30f;
            left_frame5_2 = 157.6f / 30f;

            left_frame6 = 139.6f / 30f;
            left_frame6_2 = 152.6f / 30f;

            left_frame7 = 140.6f / 30f;
            left_frame7_2 = 153.6f / 30f;

            left_frame8 = 149.6f / 30f;
            left_frame8_2 = 150.6f / 30f;

            right16 = 154.6f / 30f;
            right20 = 158.6f / 30f;
            right7 = 145.6f / 30f;
            right0 = 138.6f / 30f;
            right22 = 160.6f / 30f;
            right17 = 155.6f / 30f;
            right21 = 159.6f / 30f;
            right9 = 147.6f / 30f;
            right4 = 142.6f / 30f;
            right3 = 141.6f / 30f;
            right8 = 146.6f / 30f;
            right13 = 151.6f / 30f;
        }
        else if (values.cur_lang == "pt")
        {
            // "pt" is "en" plus 161.
            left_frame1 = 165.6f / 30f;
            left_frame1_2 = 178.6f / 30f;

            left_frame2 = 166.6f / 30f;
            left_frame2_2 = 179.6f / 30f;

            left_frame3 = 165.6f / 30f;
            left_frame3_2 = 178.6f / 30f;

            left_frame4 = 171.6f / 30f;

            left_frame5 = 167.6f / 30f;
            left_frame5_2 = 180.6f / 30f;

            left_frame6 = 162.6f / 30f;
            left_frame6_2 = 175.6f / 30f;

            left_frame7 = 163.6f / 30f;
            left_frame7_2 = 176.6f / 30f;

            left_frame8 = 172.6f / 30f;
            left_frame8_2 = 173.6f / 30f;

            right16 = 177.6f / 30f;
            right20 = 181.6f / 30f;
            right7 = 168.6f / 30f;
            right0 = 161.6f / 30f;
            right22 = 183.6f / 30f;
            right17 = 178.6f / 30f;
            right21 = 182.6f / 30f;
            right9 = 170.6f / 30f;
            right4 = 165.6f / 30f;
            right3 = 164.6f / 30f;
            right8 = 169.6f / 30f;
            right13 = 174.6f / 30f;
        }
        else if (values.cur_lang == "ro")
        {
            // "ro" is "en" plus 184.
            left_frame1 = 188.6f / 30f;
            left_frame1_2 = 201.6f / 30f;

            left_frame2 = 189.6f / 30f;
            left_frame2_2 = 202.6f / 30f;

            left_frame3 = 188.6f / 30f;
            left_frame3_2 = 201.6f / 30f;

            left_frame4 = 194.6f / 30f;

            left_frame5 = 190.6f / 30f;
            left_frame5_2 = 203.6f / 30f;

            left_frame6 = 185.6f / 30f;
            left_frame6_2 = 198.6f / 30f;

            left_frame7 = 186.6f / 30f;
            left_frame7_2 = 199.6f / 30f;

            left_frame8 = 195.6f / 30f;
            left_frame8_2 = 196.6f / 30f;

            right16 = 200.6f / 30f;
            right20 = 204.6f / 30f;
            right7 = 191.6f / 30f;
            right0 = 184.6f / 30f;
            right22 = 206.6f / 30f;
            right17 = 201.6f / 30f;
            right21 = 205.6f / 30f;
            right9 = 193.6f / 30f;
            right4 = 188.6f / 30f;
            right3 = 187.6f / 30f;
            right8 = 192.6f / 30f;
            right13 = 197.6f / 30f;
        }
        else if (values.cur_lang == "it")
        {
            // "it" is "en" plus 207, the last set the animation is laid out for here.
            left_frame1 = 211.6f / 30f;
            left_frame1_2 = 224.6f / 30f;

            left_frame2 = 212.6f / 30f;
            left_frame2_2 = 225.6f / 30f;

            left_frame3 = 211.6f / 30f;
            left_frame3_2 = 224.6f / 30f;

            left_frame4 = 217.6f / 30f;

            left_frame5 = 213.6f / 30f;
            left_frame5_2 = 226.6f / 30f;

            left_frame6 = 208.6f / 30f;
            left_frame6_2 = 221.6f / 30f;

            left_frame7 = 209.6f / 30f;
            left_frame7_2 = 222.6f / 30f;

            left_frame8 = 218.6f / 30f;
            left_frame8_2 = 219.6f / 30f;

            right16 = 223.6f / 30f;
            right20 = 227.6f / 30f;
            right7 = 214.6f / 30f;
            right0 = 207.6f / 30f;
            right22 = 229.6f / 30f;
            right17 = 224.6f / 30f;
            right21 = 228.6f / 30f;
            right9 = 216.6f / 30f;
            right4 = 211.6f / 30f;
            right3 = 210.6f / 30f;
            right8 = 215.6f / 30f;
            right13 = 220.6f / 30f;
        }
    }
    
    
        
    // Start is called before the first frame update
    void Start()
    {
        // Sets up the frozen display, rolls both bonuses and registers the close chain. It runs
        // once, before the first Update, so input is only handled after the popup's frames are
        // chosen.
        AudioManager.instance.PlaySound("Popup");
        // The level selects the "cur_lvl" frame below, so it has to be read before that track is
        // set.
        lvl = CardManager.Instance.currentLevel; 

        // values must be assigned before SetLang, which reads cur_lang from it, and SetLang must
        // run before any track uses the frame fields.
        values = SceneController.Instance.GetComponent<GameValues>();
        SetLang();

        skanim = GetComponent<SkeletonAnimation>();
        // With TimeScale 0 this track never advances, so TrackTime works as a frame picker. For
        // example, lvl 3 gives (3 + 0.6) / 30 = 0.12 s, which shows frame 3 of "cur_lvl".
        TrackEntry track = skanim.AnimationState.SetAnimation(1, "cur_lvl", false);
        track.TimeScale = 0.0f;  
        track.TrackTime = (lvl + 0.6f) / 30.0f;
        // Tracks 2 to 7 hold the left/right text, icons and bars. Each is frozen here and given
        // its frame once the rolls below decide it. Track 0 is kept for "close" and track 8 for
        // the button click.
        TrackEntry track2 = skanim.AnimationState.SetAnimation(2, "left_text", false); 

        track2.TimeScale = 0.0f;
        TrackEntry track3 = skanim.AnimationState.SetAnimation(3, "right_text", false);

        track3.TimeScale = 0.0f;
        TrackEntry track4 = skanim.AnimationState.SetAnimation(4, "left_icons", false);
        track4.TimeScale = 0.0f;
        TrackEntry track5 = skanim.AnimationState.SetAnimation(5, "right_icons", false);
        track5.TimeScale = 0.0f;
        TrackEntry track6 = skanim.AnimationState.SetAnimation(6, "left_bar", false);
        track6.TimeScale = 0.0f;
        TrackEntry track7 = skanim.AnimationState.SetAnimation(7, "right_bar", false);
        track7.TimeScale = 0.0f;

        // Rerolls until the left bonus differs from the previous popup's, so the same left bonus
        // never appears twice in a row.
        bool ok = false;

        while (!ok)
        {
            // Random.Range with ints excludes the upper bound, so this yields 1 to 4. For hero 5
            // the roll is redone as 1 to 3, so the hero-specific bonus 4 never appears for that
            // hero.
            leftBonus = Random.Range(1, 5);
            if (CardManager.Instance.currentHero == 5)
                leftBonus = Random.Range(1, 4);
            // For hero 2 a roll of 4 (FOOD_REGEN) is discarded while foodBuffDuration is 5 or
            // more, so one of 1, 2 or 3 is drawn instead.
            if ((leftBonus == 4) && (CardManager.Instance.currentHero == 2) && (CardManager.Instance.foodBuffDuration >= 5))
                continue;
            if (CardManager.Instance.prevLeftBonus != leftBonus)
            {
                ok = true;
                // This stores the raw roll before any remapping below. So a hero 4 MAX_ARMOR roll
                // that turns into MAX_HP is still remembered as 2.
                CardManager.Instance.prevLeftBonus = leftBonus;
            }
        }

        // Left gold has a 25% chance. Right gold is only tried when left gold failed, giving 0.75
        // × 0.25 = 18.75%, so both sides are never gold at once.
        bool canLeftGold = false;
        if (Random.Range(0, 100) < 25)
            canLeftGold = true;

        bool canRightGold = false;
        if (!canLeftGold)
        {
            if (Random.Range(0, 100) < 25)
                canRightGold = true;
        }

        // For each left bonus, track4 picks the icon frame, track2 the text frame (the "_2"
        // variant when gold) and track6 the bar frame, where 1.6/30 is frame 1 for gold and 0 is
        // frame 0 for plain.
        if (leftBonus == MAX_HP)
        {
            track4.TrackTime = 5.6f / 30.0f;
            if (canLeftGold)
            {
                track2.TrackTime = left_frame1_2;
                track6.TrackTime = 1.6f / 30.0f;
            }
            else
            {
                track2.TrackTime = left_frame1;
                track6.TrackTime = 0.0f / 30.0f;
            }
        } else if (leftBonus == MAX_ARMOR)
        {
            // Hero 4 never gets MAX_ARMOR. The roll becomes MAX_HP with the MAX_HP icon but the
            // left_frame3 text frames.
            if (CardManager.Instance.currentHero != 4)
            {
                track4.TrackTime = 0.0f / 30.0f;
                if (canLeftGold)
                {
                    track2.TrackTime = left_frame2_2;
                    track6.TrackTime = 1.6f / 30.0f;
                }
                else
                {
                    track2.TrackTime = left_frame2;
                    track6.TrackTime = 0.0f / 30.0f;
                }
                    
            }
            else
            {
                leftBonus = MAX_HP;
                track4.TrackTime = 5.6f / 30.0f;
                if (canLeftGold)
                {
                    track2.TrackTime = left_frame3_2;
                    track6.TrackTime = 1.6f / 30.0f;
                }
                else
                {
                    track2.TrackTime = left_frame3;
                    track6.TrackTime = 0.0f / 30.0f;
                }
            }
        }
        else if (leftBonus == FULL_HP)
        {
            // FULL_HP has a single text frame and leaves track6 at the time it was created with,
            // even when canLeftGold is true.
            track4.TrackTime = 4.6f / 30.0f;
            track2.TrackTime = left_frame4;
        }
        else if (leftBonus == 4)
        {           
            // A roll of 4 maps to a hero-specific bonus: hero 1 BLOCK_CHANCE, 2 FOOD_REGEN, 3
            // UNDEAD_REGEN, 4 HP_ARMOR, each with its own icon and text frames.
            if (CardManager.Instance.currentHero == 1)
            {
                leftBonus = BLOCK_CHANCE;
                track4.TrackTime = 2.6f / 30.0f;
                if (canLeftGold)
                {
                    track2.TrackTime = left_frame5_2;
                    track6.TrackTime = 1.6f / 30.0f;
                }
                else
                {
                    track2.TrackTime = left_frame5;
                    track6.TrackTime = 0.0f / 30.0f;
                }
            }
            else if (CardManager.Instance.currentHero == 2)
            {
                leftBonus = FOOD_REGEN;
                track4.TrackTime = 3.6f / 30.0f;
                if (canLeftGold)
                {
                    track2.TrackTime = left_frame6_2;
                    track6.TrackTime = 1.6f / 30.0f;
                }
                else
                {
                    track2.TrackTime = left_frame6;
                    track6.TrackTime = 0.0f / 30.0f;
                }
            }
            else if (CardManager.Instance.currentHero == 3)
            {
                leftBonus = UNDEAD_REGEN;
                track4.TrackTime = 18.6f / 30.0f;
                if (canLeftGold)
                {
                    track2.TrackTime = left_frame7_2;
                    track6.TrackTime = 1.6f / 30.0f;
                }
                else
                {
                    track2.TrackTime = left_frame7;
                    track6.TrackTime = 0.0f / 30.0f;
                }
            }
            else if (CardManager.Instance.currentHero == 4)
            {
                leftBonus = HP_ARMOR;
                track4.TrackTime = 1.6f / 30.0f;
                if (canLeftGold)
                {
                    track2.TrackTime = left_frame8_2;
                    track6.TrackTime = 1.6f / 30.0f;
                }
                else
                {
                    track2.TrackTime = left_frame8;
                    track6.TrackTime = 0.0f / 30.0f;
                }
            }
        }

        // Each opened skill widens the roll by one. With no extra skills dice is 2 and
        // Random.Range(1, 2) always gives 1. With both skills open dice is 4 and the roll is 1 to
        // 3.
        int dice = 2;
        if (CardManager.Instance.skill2open)
            dice++;
        if (CardManager.Instance.skill3open)
            dice++;

        rightBonus = Random.Range(1, dice);
        
        // For each skill, track5 picks an icon frame that depends on hero and skill: hero 1 uses 6
        // to 8, hero 2 uses 9 to 11, hero 3 uses 12 to 14, hero 4 uses 15 to 17 and hero 5 uses 19
        // to 21. track3 picks a language-adjusted text frame and track7 the gold or plain bar.
        if (rightBonus == 1)
        {
            rightBonus = SKILL1;
            // Gold versions use different text frames from the plain ones for the same hero, e.g.
            // hero 1 shows right16 when gold but right3 otherwise.
            if (canRightGold)
            {
                if (CardManager.Instance.currentHero == 1)
                {
                    track5.TrackTime = 6.6f / 30.0f;
                    track3.TrackTime = right16;
                    track7.TrackTime = 1.6f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 2)
                {
                    track5.TrackTime = 9.6f / 30.0f;
                    track3.TrackTime = right20;
                    track7.TrackTime = 1.6f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 3)
                {
                    track5.TrackTime = 12.6f / 30.0f;
                    track3.TrackTime = right20;
                    track7.TrackTime = 1.6f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 4)
                {
                    track5.TrackTime = 15.6f / 30.0f;
                    track3.TrackTime = right16;
                    track7.TrackTime = 1.6f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 5)
                {
                    track5.TrackTime = 19.6f / 30.0f;
                    track3.TrackTime = right16;
                    track7.TrackTime = 1.6f / 30.0f;
                }
            }
            else
            {
                // If currentHero is outside 1 to 5, none of these branches match and the right
                // tracks keep their starting times.
                if (CardManager.Instance.currentHero == 1)
                {
                    track5.TrackTime = 6.6f / 30.0f;
                    track3.TrackTime = right3;
                    track7.TrackTime = 0.0f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 2)
                {
                    track5.TrackTime = 9.6f / 30.0f;
                    track3.TrackTime = right7;
                    track7.TrackTime = 0.0f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 3)
                {
                    track5.TrackTime = 12.6f / 30.0f;
                    track3.TrackTime = right7;
                    track7.TrackTime = 0.0f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 4)
                {
                    track5.TrackTime = 15.6f / 30.0f;
                    track3.TrackTime = right3;
                    track7.TrackTime = 0.0f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 5)
                {
                    track5.TrackTime = 19.6f / 30.0f;
                    track3.TrackTime = right3;
                    track7.TrackTime = 0.0f / 30.0f;
                }
            }
        }
        else if (rightBonus == 2)
        {
            rightBonus = SKILL2;
            if (canRightGold)
            {
                if (CardManager.Instance.currentHero == 1)
                {
                    track5.TrackTime = 7.6f / 30.0f;
                    track3.TrackTime = right20;
                    track7.TrackTime = 1.6f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 2)
                {
                    track5.TrackTime = 10.6f / 30.0f;
                    track3.TrackTime = right13;
                    track7.TrackTime = 1.6f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 3)
                {
                    track5.TrackTime = 13.6f / 30.0f;
                    track3.TrackTime = right20;
                    track7.TrackTime = 1.6f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 4)
                {
                    track5.TrackTime = 16.6f / 30.0f;
                    track3.TrackTime = right20;
                    track7.TrackTime = 1.6f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 5)
                {
                    track5.TrackTime = 20.6f / 30.0f;
                    track3.TrackTime = right20;
                    track7.TrackTime = 1.6f / 30.0f;
                }
            }
            else
            {
                if (CardManager.Instance.currentHero == 1)
                {
                    track5.TrackTime = 7.6f / 30.0f;
                    track3.TrackTime = right7;
                    track7.TrackTime = 0.0f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 2)
                {
                    track5.TrackTime = 10.6f / 30.0f;
                    track3.TrackTime = right0;
                    track7.TrackTime = 0.0f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 3)
                {
                    track5.TrackTime = 13.6f / 30.0f;
                    track3.TrackTime = right7;
                    track7.TrackTime = 0.0f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 4)
                {
                    track5.TrackTime = 16.6f / 30.0f;
                    track3.TrackTime = right7;
                    track7.TrackTime = 0.0f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 5)
                {
                    track5.TrackTime = 20.6f / 30.0f;
                    track3.TrackTime = right7;
                    track7.TrackTime = 0.0f / 30.0f;
                }
            }
        }
        else if (rightBonus == 3)
        {
            rightBonus = SKILL3;
            if (canRightGold)
            {
                if (CardManager.Instance.currentHero == 1)
                {
                    track5.TrackTime = 8.6f / 30.0f;
                    track3.TrackTime = right22;
                    track7.TrackTime = 1.6f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 2)
                {
                    track5.TrackTime = 11.6f / 30.0f;
                    track3.TrackTime = right17;
                    track7.TrackTime = 1.6f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 3)
                {
                    track5.TrackTime = 14.6f / 30.0f;
                    track3.TrackTime = right16;
                    track7.TrackTime = 1.6f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 4)
                {
                    track5.TrackTime = 17.6f / 30.0f;
                    track3.TrackTime = right21;
                    track7.TrackTime = 1.6f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 5)
                {
                    track5.TrackTime = 21.6f / 30.0f;
                    track3.TrackTime = right13;
                    track7.TrackTime = 1.6f / 30.0f;
                }
            }
            else
            {
                if (CardManager.Instance.currentHero == 1)
                {
                    track5.TrackTime = 8.6f / 30.0f;
                    track3.TrackTime = right9;
                    track7.TrackTime = 0.0f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 2)
                {
                    track5.TrackTime = 11.6f / 30.0f;
                    track3.TrackTime = right4;
                    track7.TrackTime = 0.0f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 3)
                {
                    track5.TrackTime = 14.6f / 30.0f;
                    track3.TrackTime = right3;
                    track7.TrackTime = 0.0f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 4)
                {
                    track5.TrackTime = 17.6f / 30.0f;
                    track3.TrackTime = right8;
                    track7.TrackTime = 0.0f / 30.0f;
                }
                else if (CardManager.Instance.currentHero == 5)
                {
                    track5.TrackTime = 21.6f / 30.0f;
                    track3.TrackTime = right0;
                    track7.TrackTime = 0.0f / 30.0f;
                }
            }
        }

        // This closure captures canLeftGold and canRightGold, which are locals of Start, so they
        // are still available when the popup closes. It reacts only to tracks 8 and 0 and ignores
        // completions on the frozen display tracks.
        skanim.AnimationState.Complete += delegate (TrackEntry trackEntry)
        {
            {
                // The end of the button click animation on track 8 starts the close: it hides
                // back1 and plays "close" on track 0. canClose being false shows that a choice was
                // made in Update.
                if ((!canClose) && (trackEntry.TrackIndex == 8))
                {
                    back1.SetActive(false);
                    skanim.AnimationState.SetAnimation(0, "close", false);
                    needClose = true;
                }
                // needClose makes sure only the "close" animation started above finishes the
                // popup, not some earlier animation on track 0.
                if ((needClose) && (trackEntry.TrackIndex == 0))
                {
                    if (leftClick)
                    {
                        // Reports the chosen bonus id together with the gold flag rolled for the
                        // same side.
                        CardManager.Instance.CloselvlupUI(outBonus, canLeftGold);
                    }
                    else if (rightClick)
                    {
                        CardManager.Instance.CloselvlupUI(outBonus, canRightGold);
                    }
                    // The popup removes itself once the result has been reported, so this handler
                    // runs its close logic at most once.
                    Destroy(gameObject);

                }
                
            }
        };
    }

        
    
    // Update is called once per frame
    void Update()
    {
        // Polls input every frame and only acts on a tap that lands on one of the two button
        // colliders.
        if (MyInputManager.Instance.tap2)
        {
            // Converts the touch's start position to world space. Only x and y are kept because
            // the hit test uses Physics2D.
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
            Vector2 wp = new Vector2(touchPos.x, touchPos.y);
            // Casts from the touch point along the camera's forward direction to find the 2D
            // collider under the finger. Buttons are recognised only by the exact object names
            // "left_button" and "right_button".
            RaycastHit2D hit = Physics2D.Raycast(wp, Camera.main.transform.forward);
            
            if (hit.collider != null)
            {
                if (hit.transform.name == "left_button")
                {
                    // The canClose check lets only the first tap on either button count. Later
                    // taps are ignored while the click and close animations play.
                    if (canClose)
                    {
                        AudioManager.instance.PlaySound("Click");
                        canClose = false;
                        skanim.AnimationState.SetAnimation(8, "button_left_click", false);
                        // outBonus is the remapped id, e.g. HP_ARMOR (7) for hero 4 rather than
                        // the raw roll of 4.
                        outBonus = leftBonus;
                        leftClick = true;
                    }
                }
                else if (hit.transform.name == "right_button")
                {
                    if (canClose)
                    {
                        AudioManager.instance.PlaySound("Click");
                        canClose = false;
                        skanim.AnimationState.SetAnimation(8, "button_right_click", false);
                        outBonus = rightBonus;
                        rightClick = true;
                    }
                }
            }
        }
    }
}
