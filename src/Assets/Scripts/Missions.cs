/*
 * Drives a three-slot missions popup drawn by one Spine skeleton. Start puts each visual element
 * on its own track, freezes it with TimeScale 0 and picks what is shown through TrackTime, using
 * text positions from SetLang and progress counters from the shared GameValues component. Update
 * turns taps on colliders named close, get1, get2 and get3 into closing the popup or starting a
 * slot's switch animation. Spine events event1 to event3 reach HandleEvent, whose GenerateMission
 * methods pay the reward, reset the counter, roll a new id and re-aim that slot's tracks. values
 * must be fetched before SetLang runs, and SetLang must run before the info tracks are positioned.
 */
using System;
using UnityEngine;
using Spine;
using Spine.Unity;
     
     
/// <summary>
/// Mission ids in values.mission1, mission2 and mission3 run from 1 to 20. Every per-id table in
/// this class is keyed by that id: counter and target pair, price position, money position, info
/// text position and reward. These tables are spelled out in all three MISSION regions of Start and
/// again in all three GenerateMission methods. Adding, removing or reordering a mission therefore
/// means editing every copy in step, or a slot will show one mission's price next to another
/// mission's reward.
/// </summary>
public class Missions : MonoBehaviour
{

    /// <summary>
    /// Set in the Inspector. This class only deactivates it, in the close handler, and leaves it in
    /// place when this object is destroyed.
    /// </summary>
    public GameObject back1;

    /// <summary>
    /// Taken from this same GameObject in Start. Every TrackEntry field below belongs to its
    /// AnimationState, so Update, HandleEvent and the GenerateMission methods all depend on Start
    /// having run first.
    /// </summary>
    SkeletonAnimation skanim;


    /// <summary>
    /// Progress bars for slots 1 to 3 on tracks 5, 6 and 7. TrackTime runs from 0, the empty bar
    /// set after a refresh, up to 100/30 ≈ 3.3333 for a full bar.
    /// </summary>
    TrackEntry fill1track;
    TrackEntry fill2track;
    TrackEntry fill3track;
    /// <summary>
    /// Mission icons on tracks 2 to 4. Id n is shown by placing the track at (n - 0.4)/30, so id 1
    /// sits at 0.6/30 = 0.02 and id 20 at 19.6/30 ≈ 0.6533.
    /// </summary>
    TrackEntry icon1track;
    TrackEntry icon2track;
    TrackEntry icon3track;
    /// <summary>
    /// Tracks 8 to 10. They stay at time 0 for the coin-paying ids and are moved to 1.6/30 only for
    /// ids 9, 11 and 15, the three ids whose reward is paid in crystals.
    /// </summary>
    TrackEntry money1track;
    TrackEntry money2track;
    TrackEntry money3track;
    /// <summary>
    /// Claim buttons on tracks 11 to 13. Time 0 is used when the slot's target is met and 1.6/30
    /// when it is not, including right after a refresh.
    /// </summary>
    TrackEntry button1track;
    TrackEntry button2track;
    TrackEntry button3track;
    /// <summary>
    /// Price figures on tracks 14 to 16. The time chosen per id follows the reward paid in
    /// GenerateMission: 3.6/30 goes with 500 coins, 4.6/30 with 750, 5.6/30 with 1200, while
    /// 2.6/30, 1.6/30 and 0 go with 50, 25 and 15 crystals.
    /// </summary>
    TrackEntry price1track;
    TrackEntry price2track;
    TrackEntry price3track;
    /// <summary>
    /// Mission text on tracks 17 to 19. Its time comes from the language-dependent m1_frame to
    /// m20_frame values filled by SetLang.
    /// </summary>
    TrackEntry info1track;
    TrackEntry info2track;
    TrackEntry info3track;
    /// <summary>
    /// Header on track 25, frozen at labelFrame once Start has positioned it.
    /// </summary>
    TrackEntry labelTrack;
    /// <summary>
    /// Has no initializer and so holds 0, which puts the en header at the very start of the
    /// label_idle animation.
    /// </summary>
    float labelFrame_en;
    /// <summary>
    /// Working value filled by SetLang and read once in Start. It stays 0 if SetLang matches no
    /// language.
    /// </summary>
    float labelFrame;
    /// <summary>
    /// Captions of the three claim buttons on tracks 26, 27 and 28. All three share the single
    /// btnLabelFrame value.
    /// </summary>
    TrackEntry btn1LabelTrack;
    TrackEntry btn2LabelTrack;
    TrackEntry btn3LabelTrack;
    /// <summary>
    /// Like labelFrame_en, this has no initializer and is 0. Every language except ua and ru reuses
    /// it in SetLang, so only three caption positions are ever used: 0, 1.6/30 and 2.6/30.
    /// </summary>
    float btnLabelFrame_en;
    float btnLabelFrame;


    /// <summary>
    /// Header positions for ua and ru. The other languages have theirs written inline in SetLang
    /// and continue the same step of 1 per language: pl 3.6, sp 4.6, sb 5.6, fn 6.6, pt 7.6, ro 8.6
    /// and it 9.6, each over 30.
    /// </summary>
    float labelFrame_ua = (float)1.6 / 30;
    float labelFrame_ru = (float)2.6 / 30;

    /// <summary>
    /// Caption positions exist only for ua and ru. The other non-en languages copy btnLabelFrame_en
    /// instead of getting a value of their own.
    /// </summary>
    float btnLabelFrame_ua = (float)1.6 / 30;
    float btnLabelFrame_ru = (float)2.6 / 30;



    /// <summary>
    /// Has no initializer, so en mission 1 is at time 0. The remaining en entries follow (k - 1 +
    /// 0.6)/30; for example mission 2 is 1.6/30 ≈ 0.0533 and mission 10 is 9.6/30 = 0.32.
    /// </summary>
    float m1_frame_en;
    float m2_frame_en = (float)1.6 / 30;
    float m3_frame_en = (float)2.6 / 30;
    float m4_frame_en = (float)3.6 / 30;
    float m5_frame_en = (float)4.6 / 30;
    float m6_frame_en = (float)5.6 / 30;
    float m7_frame_en = (float)6.6 / 30;
    float m8_frame_en = (float)7.6 / 30;
    float m9_frame_en = (float)8.6 / 30;
    float m10_frame_en = (float)9.6 / 30;
    float m11_frame_en = (float)10.6 / 30;
    float m12_frame_en = (float)11.6 / 30;
    float m13_frame_en = (float)12.6 / 30;
    float m14_frame_en = (float)13.6 / 30;
    float m15_frame_en = (float)14.6 / 30;
    float m16_frame_en = (float)15.6 / 30;
    float m17_frame_en = (float)16.6 / 30;
    float m18_frame_en = (float)17.6 / 30;
    float m19_frame_en = (float)18.6 / 30;
    /// <summary>
    /// The en block ends at 19.6/30, and the ua block begins at 20.6/30. Each language therefore
    /// owns a run of 20 consecutive steps on the info timeline.
    /// </summary>
    float m20_frame_en = (float)19.6 / 30;

    /// <summary>
    /// ua block at offset 20: mission k sits at (20 + k - 1 + 0.6)/30. For example mission 1 is
    /// 20.6/30 ≈ 0.6867 and mission 20 is 39.6/30 = 1.32.
    /// </summary>
    float m1_frame_ua = (float)20.6 / 30;
    float m2_frame_ua = (float)21.6 / 30;
    float m3_frame_ua = (float)22.6 / 30;
    float m4_frame_ua = (float)23.6 / 30;
    float m5_frame_ua = (float)24.6 / 30;
    float m6_frame_ua = (float)25.6 / 30;
    float m7_frame_ua = (float)26.6 / 30;
    float m8_frame_ua = (float)27.6 / 30;
    float m9_frame_ua = (float)28.6 / 30;
    float m10_frame_ua = (float)29.6 / 30;
    float m11_frame_ua = (float)30.6 / 30;
    float m12_frame_ua = (float)31.6 / 30;
    float m13_frame_ua = (float)32.6 / 30;
    float m14_frame_ua = (float)33.6 / 30;
    float m15_frame_ua = (float)34.6 / 30;
    float m16_frame_ua = (float)35.6 / 30;
    float m17_frame_ua = (float)36.6 / 30;
    float m18_frame_ua = (float)37.6 / 30;
    float m19_frame_ua = (float)38.6 / 30;
    float m20_frame_ua = (float)39.6 / 30;

    /// <summary>
    /// ru block at offset 40, so mission 20 lands at 59.6/30 ≈ 1.9867. SetLang continues the same
    /// pattern inline for pl, sp, sb, fn, pt, ro and it at offsets 60 through 180.
    /// </summary>
    float m1_frame_ru = (float)40.6 / 30;
    float m2_frame_ru = (float)41.6 / 30;
    float m3_frame_ru = (float)42.6 / 30;
    float m4_frame_ru = (float)43.6 / 30;
    float m5_frame_ru = (float)44.6 / 30;
    float m6_frame_ru = (float)45.6 / 30;
    float m7_frame_ru = (float)46.6 / 30;
    float m8_frame_ru = (float)47.6 / 30;
    float m9_frame_ru = (float)48.6 / 30;
    float m10_frame_ru = (float)49.6 / 30;
    float m11_frame_ru = (float)50.6 / 30;
    float m12_frame_ru = (float)51.6 / 30;
    float m13_frame_ru = (float)52.6 / 30;
    float m14_frame_ru = (float)53.6 / 30;
    float m15_frame_ru = (float)54.6 / 30;
    float m16_frame_ru = (float)55.6 / 30;
    float m17_frame_ru = (float)56.6 / 30;
    float m18_frame_ru = (float)57.6 / 30;
    float m19_frame_ru = (float)58.6 / 30;
    float m20_frame_ru = (float)59.6 / 30;

    /// <summary>
    /// Active positions copied from one language block by SetLang. Start and the GenerateMission
    /// methods read only these, never the suffixed fields. If cur_lang matches no branch they keep
    /// 0, so every mission's text then shows at time 0.
    /// </summary>
    float m1_frame;
    float m2_frame;
    float m3_frame;
    float m4_frame;
    float m5_frame;
    float m6_frame;
    float m7_frame;
    float m8_frame;
    float m9_frame;
    float m10_frame;
    float m11_frame;
    float m12_frame;
    float m13_frame;
    float m14_frame;
    float m15_frame;
    float m16_frame;
    float m17_frame;
    float m18_frame;
    float m19_frame;
    float m20_frame;


    /// <summary>
    /// Guards against a second close tap. Nothing sets it back to true, since the same handler
    /// destroys the object.
    /// </summary>
    private bool canClose = true;

    /// <summary>
    /// These flags become true only in Start, when a slot's counter already meets its target, and
    /// are cleared when the claim tap is accepted in Update. The GenerateMission methods never set
    /// them. A slot refreshed while the popup is open therefore cannot be claimed again until a new
    /// Missions instance runs Start.
    /// </summary>
    bool canClaim1 = false;
    bool canClaim2 = false;
    bool canClaim3 = false;

    /// <summary>
    /// Shared game state taken from SceneController.Instance in Start. It holds the language code,
    /// the three mission ids, the progress counters and targets, the currencies, the achievement
    /// tallies and the A flags. All reads and writes of game data in this class go through it.
    /// </summary>
    GameValues values;


    /// <summary>
    /// Copies one language's header position, caption position and twenty mission text positions
    /// into the working fields. cur_lang is compared against fixed codes with ordinary string
    /// equality. If no code matches, nothing is assigned and the working fields keep their previous
    /// values, which are 0 on a fresh instance. The method reads values, so it must not run before
    /// Start assigns that field.
    /// </summary>
    private void SetLang()
    {
        // The en branch copies the two uninitialized header and caption fields, so both are 0, and
        // m1_frame becomes 0 as well.
        if (values.cur_lang == "en")
        {
            labelFrame = labelFrame_en;
            btnLabelFrame = btnLabelFrame_en;

            m1_frame = m1_frame_en;
            m2_frame = m2_frame_en;
            m3_frame = m3_frame_en;
            m4_frame = m4_frame_en;
            m5_frame = m5_frame_en;
            m6_frame = m6_frame_en;
            m7_frame = m7_frame_en;
            m8_frame = m8_frame_en;
            m9_frame = m9_frame_en;
            m10_frame = m10_frame_en;
            m11_frame = m11_frame_en;
            m12_frame = m12_frame_en;
            m13_frame = m13_frame_en;
            m14_frame = m14_frame_en;
            m15_frame = m15_frame_en;
            m16_frame = m16_frame_en;
            m17_frame = m17_frame_en;
            m18_frame = m18_frame_en;
            m19_frame = m19_frame_en;
            m20_frame = m20_frame_en;
        }

        else if (values.cur_lang == "ua")
        {
            // ua and ru are the only branches that take caption positions of their own, 1.6/30 and
            // 2.6/30.
            labelFrame = labelFrame_ua;
            btnLabelFrame = btnLabelFrame_ua;

            m1_frame = m1_frame_ua;
            m2_frame = m2_frame_ua;
            m3_frame = m3_frame_ua;
            m4_frame = m4_frame_ua;
            m5_frame = m5_frame_ua;
            m6_frame = m6_frame_ua;
            m7_frame = m7_frame_ua;
            m8_frame = m8_frame_ua;
            m9_frame = m9_frame_ua;
            m10_frame = m10_frame_ua;
            m11_frame = m11_frame_ua;
            m12_frame = m12_frame_ua;
            m13_frame = m13_frame_ua;
            m14_frame = m14_frame_ua;
            m15_frame = m15_frame_ua;
            m16_frame = m16_frame_ua;
            m17_frame = m17_frame_ua;
            m18_frame = m18_frame_ua;
            m19_frame = m19_frame_ua;
            m20_frame = m20_frame_ua;
        }

        else if (values.cur_lang == "ru")
        {
            // ru header at 2.6/30; its mission 5 text, for example, sits at 44.6/30 ≈ 1.4867.
            labelFrame = labelFrame_ru;
            btnLabelFrame = btnLabelFrame_ru;

            m1_frame = m1_frame_ru;
            m2_frame = m2_frame_ru;
            m3_frame = m3_frame_ru;
            m4_frame = m4_frame_ru;
            m5_frame = m5_frame_ru;
            m6_frame = m6_frame_ru;
            m7_frame = m7_frame_ru;
            m8_frame = m8_frame_ru;
            m9_frame = m9_frame_ru;
            m10_frame = m10_frame_ru;
            m11_frame = m11_frame_ru;
            m12_frame = m12_frame_ru;
            m13_frame = m13_frame_ru;
            m14_frame = m14_frame_ru;
            m15_frame = m15_frame_ru;
            m16_frame = m16_frame_ru;
            m17_frame = m17_frame_ru;
            m18_frame = m18_frame_ru;
            m19_frame = m19_frame_ru;
            m20_frame = m20_frame_ru;
        }

        else if (values.cur_lang == "pl")
        {
            // From pl onward the positions are literals. The header is 3.6/30, the captions fall
            // back to the en value 0, and missions start at offset 60, so mission 1 is 60.6/30 ≈
            // 2.02.
            labelFrame = (float)3.6 / 30;
            btnLabelFrame = btnLabelFrame_en;

            m1_frame = (float)60.6 / 30;
            m2_frame = (float)61.6 / 30;
            m3_frame = (float)62.6 / 30;
            m4_frame = (float)63.6 / 30;
            m5_frame = (float)64.6 / 30;
            m6_frame = (float)65.6 / 30;
            m7_frame = (float)66.6 / 30;
            m8_frame = (float)67.6 / 30;
            m9_frame = (float)68.6 / 30;
            m10_frame = (float)69.6 / 30;
            m11_frame = (float)70.6 / 30;
            m12_frame = (float)71.6 / 30;
            m13_frame = (float)72.6 / 30;
            m14_frame = (float)73.6 / 30;
            m15_frame = (float)74.6 / 30;
            m16_frame = (float)75.6 / 30;
            m17_frame = (float)76.6 / 30;
            m18_frame = (float)77.6 / 30;
            m19_frame = (float)78.6 / 30;
            m20_frame = (float)79.6 / 30;
        }

        else if (values.cur_lang == "sp")
        {
            // sp: header at 4.6/30 and missions at offset 80, so mission 20 is 99.6/30 = 3.32.
            labelFrame = (float)4.6 / 30;
            btnLabelFrame = btnLabelFrame_en;

            m1_frame = (float)80.6 / 30;
            m2_frame = (float)81.6 / 30;
            m3_frame = (float)82.6 / 30;
            m4_frame = (float)83.6 / 30;
            m5_frame = (float)84.6 / 30;
            m6_frame = (float)85.6 / 30;
            m7_frame = (float)86.6 / 30;
            m8_frame = (float)87.6 / 30;
            m9_frame = (float)88.6 / 30;
            m10_frame = (float)89.6 / 30;
            m11_frame = (float)90.6 / 30;
            m12_frame = (float)91.6 / 30;
            m13_frame = (float)92.6 / 30;
            m14_frame = (float)93.6 / 30;
            m15_frame = (float)94.6 / 30;
            m16_frame = (float)95.6 / 30;
            m17_frame = (float)96.6 / 30;
            m18_frame = (float)97.6 / 30;
            m19_frame = (float)98.6 / 30;
            m20_frame = (float)99.6 / 30;
        }

        else if (values.cur_lang == "sb")
        {
            // sb: header at 5.6/30 and missions at offset 100, so mission 1 is 100.6/30 ≈ 3.3533.
            labelFrame = (float)5.6 / 30;
            btnLabelFrame = btnLabelFrame_en;

            m1_frame = (float)100.6 / 30;
            m2_frame = (float)101.6 / 30;
            m3_frame = (float)102.6 / 30;
            m4_frame = (float)103.6 / 30;
            m5_frame = (float)104.6 / 30;
            m6_frame = (float)105.6 / 30;
            m7_frame = (float)106.6 / 30;
            m8_frame = (float)107.6 / 30;
            m9_frame = (float)108.6 / 30;
            m10_frame = (float)109.6 / 30;
            m11_frame = (float)110.6 / 30;
            m12_frame = (float)111.6 / 30;
            m13_frame = (float)112.6 / 30;
            m14_frame = (float)113.6 / 30;
            m15_frame = (float)114.6 / 30;
            m16_frame = (float)115.6 / 30;
            m17_frame = (float)116.6 / 30;
            m18_frame = (float)117.6 / 30;
            m19_frame = (float)118.6 / 30;
            m20_frame = (float)119.6 / 30;
        }

        else if (values.cur_lang == "fn")
        {
            // fn: header at 6.6/30 and missions at offset 120, ending at 139.6/30 ≈ 4.6533.
            labelFrame = (float)6.6 / 30;
            btnLabelFrame = btnLabelFrame_en;

            m1_frame = (float)120.6 / 30;
            m2_frame = (float)121.6 / 30;
            m3_frame = (float)122.6 / 30;
            m4_frame = (float)123.6 / 30;
            m5_frame = (float)124.6 / 30;
            m6_frame = (float)125.6 / 30;
            m7_frame = (float)126.6 / 30;
            m8_frame = (float)127.6 / 30;
            m9_frame = (float)128.6 / 30;
            m10_frame = (float)129.6 / 30;
            m11_frame = (float)130.6 / 30;
            m12_frame = (float)131.6 / 30;
            m13_frame = (float)132.6 / 30;
            m14_frame = (float)133.6 / 30;
            m15_frame = (float)134.6 / 30;
            m16_frame = (float)135.6 / 30;
            m17_frame = (float)136.6 / 30;
            m18_frame = (float)137.6 / 30;
            m19_frame = (float)138.6 / 30;
            m20_frame = (float)139.6 / 30;
        }

        else if (values.cur_lang == "pt")
        {
            // pt: header at 7.6/30 and missions at offset 140; mission 10 is 149.6/30 ≈ 4.9867.
            labelFrame = (float)7.6 / 30;
            btnLabelFrame = btnLabelFrame_en;

            m1_frame = (float)140.6 / 30;
            m2_frame = (float)141.6 / 30;
            m3_frame = (float)142.6 / 30;
            m4_frame = (float)143.6 / 30;
            m5_frame = (float)144.6 / 30;
            m6_frame = (float)145.6 / 30;
            m7_frame = (float)146.6 / 30;
            m8_frame = (float)147.6 / 30;
            m9_frame = (float)148.6 / 30;
            m10_frame = (float)149.6 / 30;
            m11_frame = (float)150.6 / 30;
            m12_frame = (float)151.6 / 30;
            m13_frame = (float)152.6 / 30;
            m14_frame = (float)153.6 / 30;
            m15_frame = (float)154.6 / 30;
            m16_frame = (float)155.6 / 30;
            m17_frame = (float)156.6 / 30;
            m18_frame = (float)157.6 / 30;
            m19_frame = (float)158.6 / 30;
            m20_frame = (float)159.6 / 30;
        }

        else if (values.cur_lang == "ro")
        {
            // ro: header at 8.6/30 and missions at offset 160, so mission 1 is 160.6/30 ≈ 5.3533.
            labelFrame = (float)8.6 / 30;
            btnLabelFrame = btnLabelFrame_en;

            m1_frame = (float)160.6 / 30;
            m2_frame = (float)161.6 / 30;
            m3_frame = (float)162.6 / 30;
            m4_frame = (float)163.6 / 30;
            m5_frame = (float)164.6 / 30;
            m6_frame = (float)165.6 / 30;
            m7_frame = (float)166.6 / 30;
            m8_frame = (float)167.6 / 30;
            m9_frame = (float)168.6 / 30;
            m10_frame = (float)169.6 / 30;
            m11_frame = (float)170.6 / 30;
            m12_frame = (float)171.6 / 30;
            m13_frame = (float)172.6 / 30;
            m14_frame = (float)173.6 / 30;
            m15_frame = (float)174.6 / 30;
            m16_frame = (float)175.6 / 30;
            m17_frame = (float)176.6 / 30;
            m18_frame = (float)177.6 / 30;
            m19_frame = (float)178.6 / 30;
            m20_frame = (float)179.6 / 30;
        }

        else if (values.cur_lang == "it")
        {
            // it is the last block: header at 9.6/30 and missions at offset 180, up to 199.6/30 ≈
            // 6.6533, the largest info time set anywhere in this class.
            labelFrame = (float)9.6 / 30;
            btnLabelFrame = btnLabelFrame_en;

            m1_frame = (float)180.6 / 30;
            m2_frame = (float)181.6 / 30;
            m3_frame = (float)182.6 / 30;
            m4_frame = (float)183.6 / 30;
            m5_frame = (float)184.6 / 30;
            m6_frame = (float)185.6 / 30;
            m7_frame = (float)186.6 / 30;
            m8_frame = (float)187.6 / 30;
            m9_frame = (float)188.6 / 30;
            m10_frame = (float)189.6 / 30;
            m11_frame = (float)190.6 / 30;
            m12_frame = (float)191.6 / 30;
            m13_frame = (float)192.6 / 30;
            m14_frame = (float)193.6 / 30;
            m15_frame = (float)194.6 / 30;
            m16_frame = (float)195.6 / 30;
            m17_frame = (float)196.6 / 30;
            m18_frame = (float)197.6 / 30;
            m19_frame = (float)198.6 / 30;
            m20_frame = (float)199.6 / 30;
        }
    }
    // Use this for initialization
    void Start()
    {
        // The order matters here. values must exist before SetLang reads cur_lang, and SetLang
        // must finish before the info tracks below copy m1_frame to m20_frame.
        // SceneController.Instance must already exist and carry a GameValues component.
        values = SceneController.Instance.GetComponent<GameValues>();
         SetLang();
        // The SkeletonAnimation must sit on this same GameObject, because every track below is
        // created through it.
        skanim = GetComponent<SkeletonAnimation>();

        // Each element gets its own track index, so freezing and positioning one element leaves
        // the others alone. Spine applies higher-numbered tracks after lower ones. SetAnimation
        // returns the TrackEntry that is kept here and moved later.
        fill1track = skanim.AnimationState.SetAnimation(5, "bar1fill", false);
        fill2track = skanim.AnimationState.SetAnimation(6, "bar2fill", false);
        fill3track = skanim.AnimationState.SetAnimation(7, "bar3fill", false);

        // TimeScale 0 stops Spine from advancing these entries, so whatever TrackTime is set stays
        // on screen. The fill times are chosen in the MISSION regions further down.
        fill1track.TimeScale = 0;
        fill2track.TimeScale = 0;
        fill3track.TimeScale = 0;

        icon1track = skanim.AnimationState.SetAnimation(2, "icons1", false);
        icon2track = skanim.AnimationState.SetAnimation(3, "icons2", false);
        icon3track = skanim.AnimationState.SetAnimation(4, "icons3", false);

        icon1track.TimeScale = 0;
        icon2track.TimeScale = 0;
        icon3track.TimeScale = 0;

        // Icon placement by id: for example mission 3 gives (3 - 0.4)/30 = 2.6/30 ≈ 0.0867.
        // GenerateMission applies the same formula after a refresh.
        icon1track.TrackTime = (values.mission1 - (float)0.4) / 30;
        icon2track.TrackTime = (values.mission2 - (float)0.4) / 30;
        icon3track.TrackTime = (values.mission3 - (float)0.4) / 30;

        // For coin-paying ids the money tracks are not positioned in Start and so stay at the
        // start time SetAnimation gives them. Only ids 9, 11 and 15 move them to 1.6/30.
        money1track = skanim.AnimationState.SetAnimation(8, "money1", false);
        money2track = skanim.AnimationState.SetAnimation(9, "money2", false);
        money3track = skanim.AnimationState.SetAnimation(10, "money3", false);

        money1track.TimeScale = 0;
        money2track.TimeScale = 0;
        money3track.TimeScale = 0;

        // The button time is chosen per slot below: 0 if the slot's target is met, 1.6/30
        // otherwise.
        button1track = skanim.AnimationState.SetAnimation(11, "button1", false);
        button2track = skanim.AnimationState.SetAnimation(12, "button2", false);
        button3track = skanim.AnimationState.SetAnimation(13, "button3", false);

        button1track.TimeScale = 0;
        button2track.TimeScale = 0;
        button3track.TimeScale = 0;

        // Price times are picked per mission id in the MISSION regions, and must match the reward
        // paid in GenerateMission.
        price1track = skanim.AnimationState.SetAnimation(14, "price1", false);
        price2track = skanim.AnimationState.SetAnimation(15, "price2", false);
        price3track = skanim.AnimationState.SetAnimation(16, "price3", false);

        price1track.TimeScale = 0;
        price2track.TimeScale = 0;
        price3track.TimeScale = 0;


        // The info tracks start at time 0 and are moved to the language-specific entry for their
        // slot's id just below.
        info1track = skanim.AnimationState.SetAnimation(17, "info1", false);
        info2track = skanim.AnimationState.SetAnimation(18, "info2", false);
        info3track = skanim.AnimationState.SetAnimation(19, "info3", false);

        info1track.TimeScale = 0;
        info2track.TimeScale = 0;
        info3track.TimeScale = 0;


        // These are separate ifs rather than else-if, so every comparison runs, but at most one
        // can match. An id outside 1 to 20 leaves info1track at 0. For example, mission1 = 4 with
        // cur_lang ru gives m4_frame = 43.6/30 ≈ 1.4533.
        if (values.mission1 == 1) { info1track.TrackTime = m1_frame; }
        if (values.mission1 == 2) { info1track.TrackTime = m2_frame; }
        if (values.mission1 == 3) { info1track.TrackTime = m3_frame; }
        if (values.mission1 == 4) { info1track.TrackTime = m4_frame; }
        if (values.mission1 == 5) { info1track.TrackTime = m5_frame; }
        if (values.mission1 == 6) { info1track.TrackTime = m6_frame; }
        if (values.mission1 == 7) { info1track.TrackTime = m7_frame; }
        if (values.mission1 == 8) { info1track.TrackTime = m8_frame; }
        if (values.mission1 == 9) { info1track.TrackTime = m9_frame; }
        if (values.mission1 == 10) { info1track.TrackTime = m10_frame; }
        if (values.mission1 == 11) { info1track.TrackTime = m11_frame; }
        if (values.mission1 == 12) { info1track.TrackTime = m12_frame; }
        if (values.mission1 == 13) { info1track.TrackTime = m13_frame; }
        if (values.mission1 == 14) { info1track.TrackTime = m14_frame; }
        if (values.mission1 == 15) { info1track.TrackTime = m15_frame; }
        if (values.mission1 == 16) { info1track.TrackTime = m16_frame; }
        if (values.mission1 == 17) { info1track.TrackTime = m17_frame; }
        if (values.mission1 == 18) { info1track.TrackTime = m18_frame; }
        if (values.mission1 == 19) { info1track.TrackTime = m19_frame; }
        if (values.mission1 == 20) { info1track.TrackTime = m20_frame; }

        // Slot 2 uses the same lookup. Because GenerateMission rolls ids that differ from all
        // three current ones, the slots normally show different entries of the same language
        // block.
        if (values.mission2 == 1) { info2track.TrackTime = m1_frame; }
        if (values.mission2 == 2) { info2track.TrackTime = m2_frame; }
        if (values.mission2 == 3) { info2track.TrackTime = m3_frame; }
        if (values.mission2 == 4) { info2track.TrackTime = m4_frame; }
        if (values.mission2 == 5) { info2track.TrackTime = m5_frame; }
        if (values.mission2 == 6) { info2track.TrackTime = m6_frame; }
        if (values.mission2 == 7) { info2track.TrackTime = m7_frame; }
        if (values.mission2 == 8) { info2track.TrackTime = m8_frame; }
        if (values.mission2 == 9) { info2track.TrackTime = m9_frame; }
        if (values.mission2 == 10) { info2track.TrackTime = m10_frame; }
        if (values.mission2 == 11) { info2track.TrackTime = m11_frame; }
        if (values.mission2 == 12) { info2track.TrackTime = m12_frame; }
        if (values.mission2 == 13) { info2track.TrackTime = m13_frame; }
        if (values.mission2 == 14) { info2track.TrackTime = m14_frame; }
        if (values.mission2 == 15) { info2track.TrackTime = m15_frame; }
        if (values.mission2 == 16) { info2track.TrackTime = m16_frame; }
        if (values.mission2 == 17) { info2track.TrackTime = m17_frame; }
        if (values.mission2 == 18) { info2track.TrackTime = m18_frame; }
        if (values.mission2 == 19) { info2track.TrackTime = m19_frame; }
        if (values.mission2 == 20) { info2track.TrackTime = m20_frame; }

        // Slot 3 lookup, again into the one language block chosen by SetLang.
        if (values.mission3 == 1) { info3track.TrackTime = m1_frame; }
        if (values.mission3 == 2) { info3track.TrackTime = m2_frame; }
        if (values.mission3 == 3) { info3track.TrackTime = m3_frame; }
        if (values.mission3 == 4) { info3track.TrackTime = m4_frame; }
        if (values.mission3 == 5) { info3track.TrackTime = m5_frame; }
        if (values.mission3 == 6) { info3track.TrackTime = m6_frame; }
        if (values.mission3 == 7) { info3track.TrackTime = m7_frame; }
        if (values.mission3 == 8) { info3track.TrackTime = m8_frame; }
        if (values.mission3 == 9) { info3track.TrackTime = m9_frame; }
        if (values.mission3 == 10) { info3track.TrackTime = m10_frame; }
        if (values.mission3 == 11) { info3track.TrackTime = m11_frame; }
        if (values.mission3 == 12) { info3track.TrackTime = m12_frame; }
        if (values.mission3 == 13) { info3track.TrackTime = m13_frame; }
        if (values.mission3 == 14) { info3track.TrackTime = m14_frame; }
        if (values.mission3 == 15) { info3track.TrackTime = m15_frame; }
        if (values.mission3 == 16) { info3track.TrackTime = m16_frame; }
        if (values.mission3 == 17) { info3track.TrackTime = m17_frame; }
        if (values.mission3 == 18) { info3track.TrackTime = m18_frame; }
        if (values.mission3 == 19) { info3track.TrackTime = m19_frame; }
        if (values.mission3 == 20) { info3track.TrackTime = m20_frame; }

        // The header is positioned only after SetLang, so it reflects the chosen language: 0 for
        // en, 1.6/30 for ua, 9.6/30 for it.
        labelTrack = skanim.AnimationState.SetAnimation(25, "label_idle", false);
        labelTrack.TimeScale = 0;
        labelTrack.TrackTime = labelFrame;

        // All three captions share one language position and differ only by their animations,
        // btn1_label to btn3_label.
        btn1LabelTrack = skanim.AnimationState.SetAnimation(26, "btn1_label", false);
        btn2LabelTrack = skanim.AnimationState.SetAnimation(27, "btn2_label", false);
        btn3LabelTrack = skanim.AnimationState.SetAnimation(28, "btn3_label", false);

        btn1LabelTrack.TimeScale = 0;
        btn2LabelTrack.TimeScale = 0;
        btn3LabelTrack.TimeScale = 0;

        btn1LabelTrack.TrackTime = btnLabelFrame;
        btn2LabelTrack.TrackTime = btnLabelFrame;
        btn3LabelTrack.TrackTime = btnLabelFrame;


        #region MISSION1
        // Each id is tied to one cur and max pair in values. The slot counts as complete when cur
        // >= max: the bar is set full at 100/30, the button at 0, and canClaim1 is raised.
        // Otherwise the bar is the ratio scaled to 0 to 100 and put over 30, so a ratio of 0.5
        // gives 50/30 ≈ 1.6667. An id outside 1 to 20 matches no branch, leaving price, fill and
        // button at their start times and the slot unclaimable.
        if (values.mission1 == 1)
        {
            // 3.6/30 goes with the 500 coins that GenerateMission1 pays for id 1.
            price1track.TrackTime = (float)3.6 / 30;

            // Reaching or passing the target both count as complete. The counter is reset to 0
            // only when the reward is paid.
            if (values.curSkeletons >= values.maxSkeletons)
            {
                // 100/30 ≈ 3.3333 is the full-bar position. Partial progress below the target
                // always maps under it, as long as cur/max stays under 1.
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;

                // This is the only way slot 1 becomes claimable. The same pattern repeats for each
                // id below.
                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curSkeletons / values.maxSkeletons * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 2)
        {
            // 5.6/30 goes with the 1200-coin reward paid for id 2.
            price1track.TrackTime = (float)5.6 / 30;

            if (values.curEggs >= values.maxEggs)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                // For example, a curEggs/maxEggs ratio of 0.25 places the bar at 25/30 ≈ 0.8333.
                fill1track.TrackTime = values.curEggs / values.maxEggs * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 3)
        {
            // 4.6/30 goes with the 750-coin reward paid for id 3.
            price1track.TrackTime = (float)4.6 / 30;

            if (values.curEnemiesDes >= values.maxEnemiesDes)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curEnemiesDes / values.maxEnemiesDes * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 4)
        {
            // Id 4 also pays 750 coins, hence the same 4.6/30 price.
            price1track.TrackTime = (float)4.6 / 30;

            if (values.curNestOpened >= values.maxNestOpened)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curNestOpened / values.maxNestOpened * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 5)
        {
            // Ids 5, 6 and 7 each pay 500 coins and share the 3.6/30 price.
            price1track.TrackTime = (float)3.6 / 30;


            if (values.curTraps >= values.maxTraps)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curTraps / values.maxTraps * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 6)
        {
            price1track.TrackTime = (float)3.6 / 30;


            if (values.curBlind >= values.maxBlind)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curBlind / values.maxBlind * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 7)
        {
            price1track.TrackTime = (float)3.6 / 30;


            if (values.curBosses >= values.maxBosses)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curBosses / values.maxBosses * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 8)
        {
            // Id 8 pays 750 coins, so 4.6/30.
            price1track.TrackTime = (float)4.6 / 30;


            if (values.curLvlUP >= values.maxLvlUP)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curLvlUP / values.maxLvlUP * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 9)
        {
            // Id 9 pays 50 crystals. Besides the 2.6/30 price, the money track is moved to 1.6/30,
            // which no coin-paying id does.
            price1track.TrackTime = (float)2.6 / 30;
            money1track.TrackTime = (float)1.6 / 30;


            if (values.curChestsOpened >= values.maxChestsOpened)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curChestsOpened / values.maxChestsOpened * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 10)
        {
            // Id 10 pays 750 coins, so 4.6/30.
            price1track.TrackTime = (float)4.6 / 30;


            if (values.curCoinsCol >= values.maxCoinsCol)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curCoinsCol / values.maxCoinsCol * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 11)
        {
            // Id 11 pays 25 crystals: the price goes to 1.6/30 and the money track to its crystal
            // position.
            price1track.TrackTime = (float)1.6 / 30;
            money1track.TrackTime = (float)1.6 / 30;


            if (values.curCrystalsCol >= values.maxCrystalsCol)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curCrystalsCol / values.maxCrystalsCol * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 12)
        {
            // Id 12 pays 1200 coins, so 5.6/30.
            price1track.TrackTime = (float)5.6 / 30;


            if (values.curSpellKills >= values.maxSpellKills)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curSpellKills / values.maxSpellKills * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 13)
        {
            // Id 13 pays 500 coins, so 3.6/30.
            price1track.TrackTime = (float)3.6 / 30;


            if (values.curSkillUsed >= values.maxSkillUsed)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curSkillUsed / values.maxSkillUsed * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 14)
        {
            // Id 14 pays 1200 coins, so 5.6/30.
            price1track.TrackTime = (float)5.6 / 30;


            if (values.curArtFind >= values.maxArtFind)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curArtFind / values.maxArtFind * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 15)
        {
            // Id 15 pays 15 crystals. Its price sits at time 0, written here as 0/30, and the
            // money track again takes 1.6/30.
            price1track.TrackTime = (float)0 / 30;
            money1track.TrackTime = (float)1.6 / 30;


            if (values.curMimicKill >= values.maxMimicKill)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curMimicKill / values.maxMimicKill * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 16)
        {
            // Ids 16 to 19 each pay 500 coins and share 3.6/30.
            price1track.TrackTime = (float)3.6 / 30;


            if (values.curBarrelOpened >= values.maxBarrelOpened)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curBarrelOpened / values.maxBarrelOpened * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 17)
        {
            price1track.TrackTime = (float)3.6 / 30;


            if (values.curHPregen >= values.maxHPregen)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curHPregen / values.maxHPregen * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 18)
        {
            price1track.TrackTime = (float)3.6 / 30;


            if (values.curBomb >= values.maxBomb)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curBomb / values.maxBomb * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 19)
        {
            price1track.TrackTime = (float)3.6 / 30;


            if (values.curExpUsed >= values.maxExpUsed)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curExpUsed / values.maxExpUsed * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission1 == 20)
        {
            // Id 20 pays 1200 coins, so 5.6/30.
            price1track.TrackTime = (float)5.6 / 30;


            if (values.curZombiesBlow >= values.maxZombiesBlow)
            {
                fill1track.TrackTime = (float)100 / 30;
                button1track.TrackTime = 0;


                canClaim1 = true;
            }
            else
            {
                fill1track.TrackTime = values.curZombiesBlow / values.maxZombiesBlow * 100 / 30;
                button1track.TrackTime = (float)1.6 / 30;
            }
        }
        else { }
        #endregion


        #region MISSION2
        // Slot 2 repeats the slot 1 table against fill2track, button2track, price2track and
        // money2track, and sets canClaim2. The price, money and reward pairing must stay the same
        // here, in the other two regions, and in the refresh tables of GenerateMission1 to 3.
        if (values.mission2 == 1)
        {
            price2track.TrackTime = (float)3.6 / 30;


            if (values.curSkeletons >= values.maxSkeletons)
            {
                // The price gets the same 3.6/30 again inside the completed branch, so the result
                // equals the outer assignment.
                price2track.TrackTime = (float)3.6 / 30;
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                // With a curSkeletons/maxSkeletons ratio of 0.8 the bar sits at 80/30 ≈ 2.6667,
                // below the full 100/30.
                fill2track.TrackTime = values.curSkeletons / values.maxSkeletons * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 2)
        {
            price2track.TrackTime = (float)5.6 / 30;


            if (values.curEggs >= values.maxEggs)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curEggs / values.maxEggs * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 3)
        {
            price2track.TrackTime = (float)4.6 / 30;


            if (values.curEnemiesDes >= values.maxEnemiesDes)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curEnemiesDes / values.maxEnemiesDes * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 4)
        {
            price2track.TrackTime = (float)4.6 / 30;


            if (values.curNestOpened >= values.maxNestOpened)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curNestOpened / values.maxNestOpened * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 5)
        {
            price2track.TrackTime = (float)3.6 / 30;


            if (values.curTraps >= values.maxTraps)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curTraps / values.maxTraps * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 6)
        {
            price2track.TrackTime = (float)3.6 / 30;


            if (values.curBlind >= values.maxBlind)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curBlind / values.maxBlind * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 7)
        {
            price2track.TrackTime = (float)3.6 / 30;


            if (values.curBosses >= values.maxBosses)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curBosses / values.maxBosses * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 8)
        {
            price2track.TrackTime = (float)4.6 / 30;


            if (values.curLvlUP >= values.maxLvlUP)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curLvlUP / values.maxLvlUP * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 9)
        {
            // Crystal-paying id 9 in slot 2: price 2.6/30 plus the money track moved to 1.6/30.
            price2track.TrackTime = (float)2.6 / 30;
            money2track.TrackTime = (float)1.6 / 30;


            if (values.curChestsOpened >= values.maxChestsOpened)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curChestsOpened / values.maxChestsOpened * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 10)
        {
            price2track.TrackTime = (float)4.6 / 30;


            if (values.curCoinsCol >= values.maxCoinsCol)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curCoinsCol / values.maxCoinsCol * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 11)
        {
            // Crystal-paying id 11 in slot 2: both price and money at 1.6/30.
            price2track.TrackTime = (float)1.6 / 30;
            money2track.TrackTime = (float)1.6 / 30;


            if (values.curCrystalsCol >= values.maxCrystalsCol)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curCrystalsCol / values.maxCrystalsCol * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 12)
        {
            price2track.TrackTime = (float)5.6 / 30;


            if (values.curSpellKills >= values.maxSpellKills)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curSpellKills / values.maxSpellKills * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 13)
        {
            price2track.TrackTime = (float)3.6 / 30;


            if (values.curSkillUsed >= values.maxSkillUsed)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curSkillUsed / values.maxSkillUsed * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 14)
        {
            price2track.TrackTime = (float)5.6 / 30;


            if (values.curArtFind >= values.maxArtFind)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curArtFind / values.maxArtFind * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 15)
        {
            // Crystal-paying id 15 in slot 2: price at 0 and money at 1.6/30.
            price2track.TrackTime = (float)0 / 30;
            money2track.TrackTime = (float)1.6 / 30;


            if (values.curMimicKill >= values.maxMimicKill)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curMimicKill / values.maxMimicKill * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 16)
        {
            price2track.TrackTime = (float)3.6 / 30;


            if (values.curBarrelOpened >= values.maxBarrelOpened)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curBarrelOpened / values.maxBarrelOpened * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 17)
        {
            price2track.TrackTime = (float)3.6 / 30;


            if (values.curHPregen >= values.maxHPregen)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curHPregen / values.maxHPregen * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 18)
        {
            price2track.TrackTime = (float)3.6 / 30;


            if (values.curBomb >= values.maxBomb)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curBomb / values.maxBomb * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 19)
        {
            price2track.TrackTime = (float)3.6 / 30;


            if (values.curExpUsed >= values.maxExpUsed)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curExpUsed / values.maxExpUsed * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission2 == 20)
        {
            price2track.TrackTime = (float)5.6 / 30;


            if (values.curZombiesBlow >= values.maxZombiesBlow)
            {
                fill2track.TrackTime = (float)100 / 30;
                button2track.TrackTime = 0;


                canClaim2 = true;
            }
            else
            {
                fill2track.TrackTime = values.curZombiesBlow / values.maxZombiesBlow * 100 / 30;
                button2track.TrackTime = (float)1.6 / 30;
            }
        }
        else { }
        #endregion


        #region MISSION3
        // Slot 3 uses the same table with the tracks fill3track, button3track, price3track and
        // money3track, and sets canClaim3 only when the target is met.
        if (values.mission3 == 1)
        {
            price3track.TrackTime = (float)3.6 / 30;


            if (values.curSkeletons >= values.maxSkeletons)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curSkeletons / values.maxSkeletons * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 2)
        {
            price3track.TrackTime = (float)5.6 / 30;


            if (values.curEggs >= values.maxEggs)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curEggs / values.maxEggs * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 3)
        {
            price3track.TrackTime = (float)4.6 / 30;


            if (values.curEnemiesDes >= values.maxEnemiesDes)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curEnemiesDes / values.maxEnemiesDes * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 4)
        {
            price3track.TrackTime = (float)4.6 / 30;


            if (values.curNestOpened >= values.maxNestOpened)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curNestOpened / values.maxNestOpened * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 5)
        {
            price3track.TrackTime = (float)3.6 / 30;


            if (values.curTraps >= values.maxTraps)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curTraps / values.maxTraps * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 6)
        {
            price3track.TrackTime = (float)3.6 / 30;


            if (values.curBlind >= values.maxBlind)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curBlind / values.maxBlind * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 7)
        {
            price3track.TrackTime = (float)3.6 / 30;


            if (values.curBosses >= values.maxBosses)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curBosses / values.maxBosses * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 8)
        {
            price3track.TrackTime = (float)4.6 / 30;


            if (values.curLvlUP >= values.maxLvlUP)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curLvlUP / values.maxLvlUP * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 9)
        {
            price3track.TrackTime = (float)2.6 / 30;
            // Id 9 in slot 3 takes the crystal money position like the other slots.
            money3track.TrackTime = (float)1.6 / 30;


            if (values.curChestsOpened >= values.maxChestsOpened)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curChestsOpened / values.maxChestsOpened * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 10)
        {
            price3track.TrackTime = (float)4.6 / 30;


            if (values.curCoinsCol >= values.maxCoinsCol)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curCoinsCol / values.maxCoinsCol * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 11)
        {
            price3track.TrackTime = (float)1.6 / 30;
            // Id 11 in slot 3: crystal money position and 1.6/30 price.
            money3track.TrackTime = (float)1.6 / 30;


            if (values.curCrystalsCol >= values.maxCrystalsCol)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curCrystalsCol / values.maxCrystalsCol * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 12)
        {
            price3track.TrackTime = (float)5.6 / 30;


            if (values.curSpellKills >= values.maxSpellKills)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curSpellKills / values.maxSpellKills * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 13)
        {
            price3track.TrackTime = (float)3.6 / 30;


            if (values.curSkillUsed >= values.maxSkillUsed)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curSkillUsed / values.maxSkillUsed * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 14)
        {
            price3track.TrackTime = (float)5.6 / 30;


            if (values.curArtFind >= values.maxArtFind)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curArtFind / values.maxArtFind * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 15)
        {
            price3track.TrackTime = (float)0 / 30;
            // Id 15 in slot 3: price at time 0 with the crystal money position.
            money3track.TrackTime = (float)1.6 / 30;


            if (values.curMimicKill >= values.maxMimicKill)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curMimicKill / values.maxMimicKill * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 16)
        {
            price3track.TrackTime = (float)3.6 / 30;


            if (values.curBarrelOpened >= values.maxBarrelOpened)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curBarrelOpened / values.maxBarrelOpened * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 17)
        {
            price3track.TrackTime = (float)3.6 / 30;


            if (values.curHPregen >= values.maxHPregen)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curHPregen / values.maxHPregen * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 18)
        {
            price3track.TrackTime = (float)3.6 / 30;


            if (values.curBomb >= values.maxBomb)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curBomb / values.maxBomb * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 19)
        {
            price3track.TrackTime = (float)3.6 / 30;


            if (values.curExpUsed >= values.maxExpUsed)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curExpUsed / values.maxExpUsed * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else if (values.mission3 == 20)
        {
            price3track.TrackTime = (float)5.6 / 30;


            if (values.curZombiesBlow >= values.maxZombiesBlow)
            {
                fill3track.TrackTime = (float)100 / 30;
                button3track.TrackTime = 0;


                canClaim3 = true;
            }
            else
            {
                fill3track.TrackTime = values.curZombiesBlow / values.maxZombiesBlow * 100 / 30;
                button3track.TrackTime = (float)1.6 / 30;
            }
        }
        else { }
        #endregion

        // Subscribed last, once every track field HandleEvent and the GenerateMission methods
        // touch has been assigned. Every Spine event raised by this skeleton's AnimationState is
        // delivered to HandleEvent.
        skanim.AnimationState.Event += HandleEvent;
    }

    /// <summary>
    /// Routes Spine events by their data name. event1, event2 and event3 run the matching
    /// GenerateMission method, and any other name is ignored. The track argument is not consulted,
    /// so a matching name from any track triggers a payout and a refresh for that slot.
    /// </summary>
    private void HandleEvent(TrackEntry _track, Spine.Event _event)
    {
        if (_event.Data.Name == "event1")
            GenerateMission1();
        else if (_event.Data.Name == "event2")
            GenerateMission2();
        else if (_event.Data.Name == "event3")
            GenerateMission3();
    }

    /// <summary>
    /// Pays slot 1's reward, clears that mission's counter, rolls a replacement id that no slot
    /// holds, then re-aims slot 1's icon, money, price, info, fill and button tracks and asks
    /// SelectManager to refresh its text. canClaim1 is not checked here; each event1 that arrives
    /// pays again.
    /// </summary>
    private void GenerateMission1()
    {

        // Reward table keyed by the outgoing id. Most ids pay coins; ids 9, 11 and 15 pay
        // crystals. The amounts must agree with the price positions chosen in Start and below.
        if (values.mission1 == 1)
        {
            // The counter for the finished mission is reset so that, if this id is rolled again
            // later, it starts from zero.
            values.curSkeletons = 0;
            values.curCoins += 500;
            // Lifetime coin tally for an achievement, clamped at 100000. A3 is raised the first
            // time the cap is reached and nothing here lowers it again.
            values.a_coinsCollected += 500;
            // For example, a tally of 99800 plus 500 gives 100300, which is clamped to 100000 with
            // A3 set. curCoins itself has no cap here.
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission1 == 2)
        {
            values.curEggs = 0;
            // Id 2 pays 1200 coins into both curCoins and the lifetime tally.
            values.curCoins += 1200;
            values.a_coinsCollected += 1200;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission1 == 3)
        {
            values.curEnemiesDes = 0;
            // Id 3 pays 750 coins.
            values.curCoins += 750;
            values.a_coinsCollected += 750;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission1 == 4)
        {
            values.curNestOpened = 0;
            // Id 4 pays 750 coins.
            values.curCoins += 750;
            values.a_coinsCollected += 750;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission1 == 5)
        {
            values.curTraps = 0;
            // Ids 5, 6 and 7 each pay 500 coins.
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission1 == 6)
        {
            values.curBlind = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission1 == 7)
        {
            values.curBosses = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission1 == 8)
        {
            values.curLvlUP = 0;
            // Id 8 pays 750 coins.
            values.curCoins += 750;
            values.a_coinsCollected += 750;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission1 == 9)
        {
            values.curChestsOpened = 0;
            // Id 9 pays 50 crystals and feeds a separate crystal tally, clamped at 1000 and
            // flagged by A4.
            values.curCrystals += 50;
            values.a_cryCollected += 50;
            // For example, a crystal tally of 980 plus 50 gives 1030, which becomes 1000 with A4
            // set.
            if (values.a_cryCollected >= 1000)
            {
                values.a_cryCollected = 1000;
                if (values.A4 == false)
                {
                    values.A4 = true;
                   
                }
            }
        }
        else if (values.mission1 == 10)
        {
            values.curCoinsCol = 0;
            // Id 10 pays 750 coins.
            values.curCoins += 750;
            values.a_coinsCollected += 750;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission1 == 11)
        {
            values.curCrystalsCol = 0;
            // Id 11 pays 25 crystals through the same crystal tally and A4 cap.
            values.curCrystals += 25;
            values.a_cryCollected += 25;
            if (values.a_cryCollected >= 1000)
            {
                values.a_cryCollected = 1000;
                if (values.A4 == false)
                {
                    values.A4 = true;
                   
                }
            }
        }
        else if (values.mission1 == 12)
        {
            values.curSpellKills = 0;
            // Id 12 pays 1200 coins.
            values.curCoins += 1200;
            values.a_coinsCollected += 1200;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission1 == 13)
        {
            values.curSkillUsed = 0;
            // Id 13 pays 500 coins.
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission1 == 14)
        {
            values.curArtFind = 0;
            // Id 14 pays 1200 coins.
            values.curCoins += 1200;
            values.a_coinsCollected += 1200;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission1 == 15)
        {
            values.curMimicKill = 0;
            // Id 15 pays 15 crystals, the smallest crystal reward.
            values.curCrystals += 15;
            values.a_cryCollected += 15;
            if (values.a_cryCollected >= 1000)
            {
                values.a_cryCollected = 1000;
                if (values.A4 == false)
                {
                    values.A4 = true;
                   
                }
            }
        }
        else if (values.mission1 == 16)
        {
            values.curBarrelOpened = 0;
            // Ids 16 to 19 each pay 500 coins.
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission1 == 17)
        {
            values.curHPregen = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission1 == 18)
        {
            values.curBomb = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission1 == 19)
        {
            values.curExpUsed = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission1 == 20)
        {
            values.curZombiesBlow = 0;
            // Id 20 pays 1200 coins.
            values.curCoins += 1200;
            values.a_coinsCollected += 1200;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }

        // Rejection sampling. The int overload of UnityEngine.Random.Range excludes the upper
        // bound, so each draw is 1 to 20. Any id currently held by a slot, including the one being
        // replaced, is rejected. With three distinct ids that leaves 17 choices, so each try
        // succeeds with probability 0.85 and takes about 20/17 ≈ 1.18 tries on average; the loop
        // cannot run forever because at most three ids are excluded.
        bool goodMission = false;
        int newMission = 0;
        while (!goodMission)
        {
            newMission = UnityEngine.Random.Range(1, 21);
            if (newMission != values.mission1 && newMission != values.mission2 && newMission != values.mission3)
            {
                goodMission = true;
            }
        }
        // From here on the old id is gone from values. The reward had to be paid above, since that
        // step branches on the old id.
        values.mission1 = newMission;

        // Same (id - 0.4)/30 placement as Start: a new id of 12 gives 11.6/30 ≈ 0.3867.
        icon1track.TrackTime = (values.mission1 - (float)0.4) / 30;
        // The money track is reset to the coin position first. Only the crystal ids below move it
        // back to 1.6/30.
        money1track.TrackTime = 0;

        // Same price and info pairing as the MISSION1 region in Start. values.mission1 is now in 1
        // to 20, so exactly one branch runs. Example: new id 9 under cur_lang ua puts money at
        // 1.6/30, price at 2.6/30 and info at m9_frame = 28.6/30 ≈ 0.9533.
        if (values.mission1 == 1) { price1track.TrackTime = (float)3.6 / 30; info1track.TrackTime = m1_frame; }
        else if (values.mission1 == 2) { price1track.TrackTime = (float)5.6 / 30; info1track.TrackTime = m2_frame; }
        else if (values.mission1 == 3) { price1track.TrackTime = (float)4.6 / 30; info1track.TrackTime = m3_frame; }
        else if (values.mission1 == 4) { price1track.TrackTime = (float)4.6 / 30; info1track.TrackTime = m4_frame; }
        else if (values.mission1 == 5) { price1track.TrackTime = (float)3.6 / 30; info1track.TrackTime = m5_frame; }
        else if (values.mission1 == 6) { price1track.TrackTime = (float)3.6 / 30; info1track.TrackTime = m6_frame; }
        else if (values.mission1 == 7) { price1track.TrackTime = (float)3.6 / 30; info1track.TrackTime = m7_frame; }
        else if (values.mission1 == 8) { price1track.TrackTime = (float)4.6 / 30; info1track.TrackTime = m8_frame; }
        else if (values.mission1 == 9) { money1track.TrackTime = (float)1.6 / 30; price1track.TrackTime = (float)2.6 / 30; info1track.TrackTime = m9_frame; }
        else if (values.mission1 == 10) { price1track.TrackTime = (float)4.6 / 30; info1track.TrackTime = m10_frame; }
        else if (values.mission1 == 11) { money1track.TrackTime = (float)1.6 / 30; price1track.TrackTime = (float)1.6 / 30; info1track.TrackTime = m11_frame; }
        else if (values.mission1 == 12) { price1track.TrackTime = (float)5.6 / 30; info1track.TrackTime = m12_frame; }
        else if (values.mission1 == 13) { price1track.TrackTime = (float)3.6 / 30; info1track.TrackTime = m13_frame; }
        else if (values.mission1 == 14) { price1track.TrackTime = (float)5.6 / 30; info1track.TrackTime = m14_frame; }
        else if (values.mission1 == 15) { money1track.TrackTime = (float)1.6 / 30; price1track.TrackTime = 0; info1track.TrackTime = m15_frame; }
        else if (values.mission1 == 16) { price1track.TrackTime = (float)3.6 / 30; info1track.TrackTime = m16_frame; }
        else if (values.mission1 == 17) { price1track.TrackTime = (float)3.6 / 30; info1track.TrackTime = m17_frame; }
        else if (values.mission1 == 18) { price1track.TrackTime = (float)3.6 / 30; info1track.TrackTime = m18_frame; }
        else if (values.mission1 == 19) { price1track.TrackTime = (float)3.6 / 30; info1track.TrackTime = m19_frame; }
        else if (values.mission1 == 20) { price1track.TrackTime = (float)5.6 / 30; info1track.TrackTime = m20_frame; }

        // The new mission is shown as not started: an empty bar and the non-claimable button,
        // whatever its counter already holds. canClaim1 stays false.
        fill1track.TrackTime = 0;
        button1track.TrackTime = (float)1.6 / 30;
        // SelectManager.Instance must exist at this point; it is asked to refresh its text after
        // values changed.
        SelectManager.Instance.SetUItext();
    }
    /// <summary>
    /// Slot 2 version of the payout and refresh. It reads and writes values.mission2 and the slot 2
    /// tracks, and uses the same reward table and caps as slot 1.
    /// </summary>
    private void GenerateMission2()
    {

        // Outgoing id 1 pays 500 coins and resets curSkeletons.
        if (values.mission2 == 1)
        {
            values.curSkeletons = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission2 == 2)
        {
            values.curEggs = 0;
            // Id 2 pays 1200 coins.
            values.curCoins += 1200;
            values.a_coinsCollected += 1200;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission2 == 3)
        {
            values.curEnemiesDes = 0;
            // Id 3 pays 750 coins.
            values.curCoins += 750;
            values.a_coinsCollected += 750;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission2 == 4)
        {
            values.curNestOpened = 0;
            values.curCoins += 750;
            values.a_coinsCollected += 750;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission2 == 5)
        {
            values.curTraps = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission2 == 6)
        {
            values.curBlind = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission2 == 7)
        {
            values.curBosses = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission2 == 8)
        {
            values.curLvlUP = 0;
            values.curCoins += 750;
            values.a_coinsCollected += 750;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission2 == 9)
        {
            values.curChestsOpened = 0;
            // Id 9 pays 50 crystals into curCrystals and the crystal tally, which is capped at
            // 1000 with A4.
            values.curCrystals += 50;
            values.a_cryCollected += 50;
            if (values.a_cryCollected >= 1000)
            {
                values.a_cryCollected = 1000;
                if (values.A4 == false)
                {
                    values.A4 = true;
                   
                }
            }
        }
        else if (values.mission2 == 10)
        {
            values.curCoinsCol = 0;
            values.curCoins += 750;
            values.a_coinsCollected += 750;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission2 == 11)
        {
            values.curCrystalsCol = 0;
            // Id 11 pays 25 crystals.
            values.curCrystals += 25;
            values.a_cryCollected += 25;
            if (values.a_cryCollected >= 1000)
            {
                values.a_cryCollected = 1000;
                if (values.A4 == false)
                {
                    values.A4 = true;
                   
                }
            }
        }
        else if (values.mission2 == 12)
        {
            values.curSpellKills = 0;
            values.curCoins += 1200;
            values.a_coinsCollected += 1200;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission2 == 13)
        {
            values.curSkillUsed = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission2 == 14)
        {
            values.curArtFind = 0;
            values.curCoins += 1200;
            values.a_coinsCollected += 1200;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission2 == 15)
        {
            values.curMimicKill = 0;
            // Id 15 pays 15 crystals.
            values.curCrystals += 15;
            values.a_cryCollected += 15;
            if (values.a_cryCollected >= 1000)
            {
                values.a_cryCollected = 1000;
                if (values.A4 == false)
                {
                    values.A4 = true;
                   
                }
            }
        }
        else if (values.mission2 == 16)
        {
            values.curBarrelOpened = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission2 == 17)
        {
            values.curHPregen = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission2 == 18)
        {
            values.curBomb = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission2 == 19)
        {
            values.curExpUsed = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission2 == 20)
        {
            values.curZombiesBlow = 0;
            // Id 20 pays 1200 coins.
            values.curCoins += 1200;
            values.a_coinsCollected += 1200;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }

        // Same draw as in GenerateMission1. Because values.mission2 still holds the outgoing id
        // during the loop, the replacement always differs from it.
        bool goodMission = false;
        int newMission = 0;
        while (!goodMission)
        {
            newMission = UnityEngine.Random.Range(1, 21);
            if (newMission != values.mission1 && newMission != values.mission2 && newMission != values.mission3)
            {
                goodMission = true;
            }
        }
        // The slot's id is replaced only after the payout branch has used the old one.
        values.mission2 = newMission;

        // For example, new id 20 gives (20 - 0.4)/30 = 19.6/30 ≈ 0.6533.
        icon2track.TrackTime = (values.mission2 - (float)0.4) / 30;
        // Coin position by default; crystal ids 9, 11 and 15 override it below.
        money2track.TrackTime = 0;

        // Refresh table for slot 2; it must match the MISSION2 region in Start entry for entry.
        if (values.mission2 == 1) { price2track.TrackTime = (float)3.6 / 30; info2track.TrackTime = m1_frame; }
        else if (values.mission2 == 2) { price2track.TrackTime = (float)5.6 / 30; info2track.TrackTime = m2_frame; }
        else if (values.mission2 == 3) { price2track.TrackTime = (float)4.6 / 30; info2track.TrackTime = m3_frame; }
        else if (values.mission2 == 4) { price2track.TrackTime = (float)4.6 / 30; info2track.TrackTime = m4_frame; }
        else if (values.mission2 == 5) { price2track.TrackTime = (float)3.6 / 30; info2track.TrackTime = m5_frame; }
        else if (values.mission2 == 6) { price2track.TrackTime = (float)3.6 / 30; info2track.TrackTime = m6_frame; }
        else if (values.mission2 == 7) { price2track.TrackTime = (float)3.6 / 30; info2track.TrackTime = m7_frame; }
        else if (values.mission2 == 8) { price2track.TrackTime = (float)4.6 / 30; info2track.TrackTime = m8_frame; }
        else if (values.mission2 == 9) { money2track.TrackTime = (float)1.6 / 30; price2track.TrackTime = (float)2.6 / 30; info2track.TrackTime = m9_frame; }
        else if (values.mission2 == 10) { price2track.TrackTime = (float)4.6 / 30; info2track.TrackTime = m10_frame; }
        else if (values.mission2 == 11) { money2track.TrackTime = (float)1.6 / 30; price2track.TrackTime = (float)1.6 / 30; info2track.TrackTime = m11_frame; }
        else if (values.mission2 == 12) { price2track.TrackTime = (float)5.6 / 30; info2track.TrackTime = m12_frame; }
        else if (values.mission2 == 13) { price2track.TrackTime = (float)3.6 / 30; info2track.TrackTime = m13_frame; }
        else if (values.mission2 == 14) { price2track.TrackTime = (float)5.6 / 30; info2track.TrackTime = m14_frame; }
        else if (values.mission2 == 15) { money2track.TrackTime = (float)1.6 / 30; price2track.TrackTime = 0; info2track.TrackTime = m15_frame; }
        else if (values.mission2 == 16) { price2track.TrackTime = (float)3.6 / 30; info2track.TrackTime = m16_frame; }
        else if (values.mission2 == 17) { price2track.TrackTime = (float)3.6 / 30; info2track.TrackTime = m17_frame; }
        else if (values.mission2 == 18) { price2track.TrackTime = (float)3.6 / 30; info2track.TrackTime = m18_frame; }
        else if (values.mission2 == 19) { price2track.TrackTime = (float)3.6 / 30; info2track.TrackTime = m19_frame; }
        else if (values.mission2 == 20) { price2track.TrackTime = (float)5.6 / 30; info2track.TrackTime = m20_frame; }

        // Slot 2 restarts empty and unclaimable; canClaim2 is not raised even if the new id's
        // counter already meets its target.
        fill2track.TrackTime = 0;
        button2track.TrackTime = (float)1.6 / 30;
        // SelectManager is notified after every slot 2 refresh.
        SelectManager.Instance.SetUItext();
    }
    /// <summary>
    /// Slot 3 version of the payout and refresh, against values.mission3 and the slot 3 tracks.
    /// </summary>
    private void GenerateMission3()
    {
        
        // Outgoing id 1 pays 500 coins.
        if (values.mission3 == 1)
        {
            values.curSkeletons = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission3 == 2)
        {
            values.curEggs = 0;
            // Id 2 pays 1200 coins.
            values.curCoins += 1200;
            values.a_coinsCollected += 1200;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission3 == 3)
        {
            values.curEnemiesDes = 0;
            values.curCoins += 750;
            values.a_coinsCollected += 750;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission3 == 4)
        {
            values.curNestOpened = 0;
            values.curCoins += 750;
            values.a_coinsCollected += 750;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission3 == 5)
        {
            values.curTraps = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission3 == 6)
        {
            values.curBlind = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission3 == 7)
        {
            values.curBosses = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission3 == 8)
        {
            values.curLvlUP = 0;
            values.curCoins += 750;
            values.a_coinsCollected += 750;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission3 == 9)
        {
            values.curChestsOpened = 0;
            // Id 9 pays 50 crystals with the 1000 crystal-tally cap.
            values.curCrystals += 50;
            values.a_cryCollected += 50;
            if (values.a_cryCollected >= 1000)
            {
                values.a_cryCollected = 1000;
                if (values.A4 == false)
                {
                    values.A4 = true;
                   
                }
            }
        }
        else if (values.mission3 == 10)
        {
            values.curCoinsCol = 0;
            values.curCoins += 750;
            values.a_coinsCollected += 750;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission3 == 11)
        {
            values.curCrystalsCol = 0;
            // Id 11 pays 25 crystals.
            values.curCrystals += 25;
            values.a_cryCollected += 25;
            if (values.a_cryCollected >= 1000)
            {
                values.a_cryCollected = 1000;
                if (values.A4 == false)
                {
                    values.A4 = true;
                   
                }
            }
        }
        else if (values.mission3 == 12)
        {
            values.curSpellKills = 0;
            values.curCoins += 1200;
            values.a_coinsCollected += 1200;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission3 == 13)
        {
            values.curSkillUsed = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission3 == 14)
        {
            values.curArtFind = 0;
            values.curCoins += 1200;
            values.a_coinsCollected += 1200;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission3 == 15)
        {
            values.curMimicKill = 0;
            // Id 15 pays 15 crystals.
            values.curCrystals += 15;
            values.a_cryCollected += 15;
            if (values.a_cryCollected >= 1000)
            {
                values.a_cryCollected = 1000;
                if (values.A4 == false)
                {
                    values.A4 = true;
                   
                }
            }
        }
        else if (values.mission3 == 16)
        {
            values.curBarrelOpened = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission3 == 17)
        {
            values.curHPregen = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission3 == 18)
        {
            values.curBomb = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission3 == 19)
        {
            values.curExpUsed = 0;
            values.curCoins += 500;
            values.a_coinsCollected += 500;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }
        else if (values.mission3 == 20)
        {
            values.curZombiesBlow = 0;
            // Id 20 pays 1200 coins.
            values.curCoins += 1200;
            values.a_coinsCollected += 1200;
            if (values.a_coinsCollected >= 100000)
            {
                values.a_coinsCollected = 100000;
                if (values.A3 == false)
                {
                    values.A3 = true;
                   
                }
            }
        }

        // Here the money reset comes before the draw instead of after it. The outcome is the same,
        // since the draw touches no tracks.
        money3track.TrackTime = 0;


        // Same rejection draw: 1 to 20, skipping all three current ids.
        bool goodMission = false;
        int newMission = 0;
        while (!goodMission)
        {
            newMission = UnityEngine.Random.Range(1, 21);
            if (newMission != values.mission1 && newMission != values.mission2 && newMission != values.mission3)
            {
                goodMission = true;
            }
        }
        // Replaced only after the payout above used the old id.
        values.mission3 = newMission;
        // Icon moved with the same (id - 0.4)/30 rule; for example new id 5 gives 4.6/30 ≈ 0.1533.
        icon3track.TrackTime = (values.mission3 - (float)0.4) / 30;

        // Slot 3 refresh table; keep it in step with the MISSION3 region in Start and with the
        // rewards above.
        if (values.mission3 == 1) { price3track.TrackTime = (float)3.6 / 30; info3track.TrackTime = m1_frame; }
        else if (values.mission3 == 2) { price3track.TrackTime = (float)5.6 / 30; info3track.TrackTime = m2_frame; }
        else if (values.mission3 == 3) { price3track.TrackTime = (float)4.6 / 30; info3track.TrackTime = m3_frame; }
        else if (values.mission3 == 4) { price3track.TrackTime = (float)4.6 / 30; info3track.TrackTime = m4_frame; }
        else if (values.mission3 == 5) { price3track.TrackTime = (float)3.6 / 30; info3track.TrackTime = m5_frame; }
        else if (values.mission3 == 6) { price3track.TrackTime = (float)3.6 / 30; info3track.TrackTime = m6_frame; }
        else if (values.mission3 == 7) { price3track.TrackTime = (float)3.6 / 30; info3track.TrackTime = m7_frame; }
        else if (values.mission3 == 8) { price3track.TrackTime = (float)4.6 / 30; info3track.TrackTime = m8_frame; }
        else if (values.mission3 == 9) { money3track.TrackTime = (float)1.6 / 30; price3track.TrackTime = (float)2.6 / 30; info3track.TrackTime = m9_frame; }
        else if (values.mission3 == 10) { price3track.TrackTime = (float)4.6 / 30; info3track.TrackTime = m10_frame; }
        else if (values.mission3 == 11) { money3track.TrackTime = (float)1.6 / 30; price3track.TrackTime = (float)1.6 / 30; info3track.TrackTime = m11_frame; }
        else if (values.mission3 == 12) { price3track.TrackTime = (float)5.6 / 30; info3track.TrackTime = m12_frame; }
        else if (values.mission3 == 13) { price3track.TrackTime = (float)3.6 / 30; info3track.TrackTime = m13_frame; }
        else if (values.mission3 == 14) { price3track.TrackTime = (float)5.6 / 30; info3track.TrackTime = m14_frame; }
        else if (values.mission3 == 15) { money3track.TrackTime = (float)1.6 / 30; price3track.TrackTime = 0; info3track.TrackTime = m15_frame; }
        else if (values.mission3 == 16) { price3track.TrackTime = (float)3.6 / 30; info3track.TrackTime = m16_frame; }
        else if (values.mission3 == 17) { price3track.TrackTime = (float)3.6 / 30; info3track.TrackTime = m17_frame; }
        else if (values.mission3 == 18) { price3track.TrackTime = (float)3.6 / 30; info3track.TrackTime = m18_frame; }
        else if (values.mission3 == 19) { price3track.TrackTime = (float)3.6 / 30; info3track.TrackTime = m19_frame; }
        else if (values.mission3 == 20) { price3track.TrackTime = (float)5.6 / 30; info3track.TrackTime = m20_frame; }

        // Empty bar and non-claimable button; canClaim3 stays false until a later Start.
        fill3track.TrackTime = 0;
        button3track.TrackTime = (float)1.6 / 30;
        // SelectManager refresh after the slot 3 change.
        SelectManager.Instance.SetUItext();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs only on frames where MyInputManager reports tap2. The screen point it recorded in
        // startTouch is turned into a world point on the main camera.
        if (MyInputManager.Instance.tap2)
        {

            UnityEngine.Vector3 wp = Camera.main.ScreenToWorldPoint(MyInputManager.Instance.startTouch);
            // The z part is dropped for the 2D physics query.
            UnityEngine.Vector2 touchPos = new UnityEngine.Vector2(wp.x, wp.y);

            // Camera forward is converted implicitly to Vector2 by dropping z, so for a camera
            // looking along z the cast direction is zero and the hit is the collider under the
            // touched point. Buttons are recognised by GameObject name, so renaming a collider's
            // object breaks its branch below.
            RaycastHit2D hit = Physics2D.Raycast(touchPos, Camera.main.transform.forward);
            if (hit.collider != null)
            {
                // The checks are separate ifs; one hit has one name, so at most one branch acts
                // per tap.
                if (hit.transform.name == "close")
                {
                    // canClose makes a second close tap in the same lifetime do nothing.
                    if (canClose)
                    {
                        AudioManager.instance.PlaySound("Click");
                        canClose = false;
                        // Tracks 21 to 23 carry the switch animations started by claims. Clearing
                        // them stops any switch still playing on the way out.
                        skanim.AnimationState.ClearTrack(21);
                        skanim.AnimationState.ClearTrack(22);
                        skanim.AnimationState.ClearTrack(23);
                        // The close animation goes on track 0, below every element track.
                        skanim.AnimationState.SetAnimation(0, "menu_close", false);
                        back1.SetActive(false);
                        // Unity defers Destroy to the end of the frame, so the SelectManager call
                        // on the next line still runs.
                        Destroy(gameObject);
                        // SelectManager is told the popup has closed.
                        SelectManager.Instance.CloseMissions();
                    }
                }

                if (hit.transform.name == "get1")
                {
                    // A tap on get1 does nothing unless Start found slot 1's target met.
                    if (canClaim1)
                    {
                        AudioManager.instance.PlaySound("Click");
                        AudioManager.instance.PlaySound("Coins");
                        // The flag is cleared before the animation starts, so repeated taps on
                        // get1 are ignored from now on.
                        canClaim1 = false;
                        // Plays switch1 once on track 21. The coins or crystals are paid only when
                        // an event named event1 reaches HandleEvent.
                        skanim.AnimationState.SetAnimation(21, "switch1", false);
                        // Counts accepted claims, clamped at 100, with A2 raised at the cap; for
                        // example 99 plus 1 gives 100 and sets A2.
                        values.a_missionsComplete += 1;
                        if (values.a_missionsComplete >= 100)
                        {
                            values.a_missionsComplete = 100;
                            if (values.A2 == false)
                            {
                                values.A2 = true;
                               
                            }
                        }
                    }
                }

                if (hit.transform.name == "get2")
                {
                    // Slot 2 claim follows the same steps with canClaim2 and switch2 on track 22.
                    if (canClaim2)
                    {
                        AudioManager.instance.PlaySound("Click");
                        AudioManager.instance.PlaySound("Coins");
                        canClaim2 = false;
                        // The payout for slot 2 waits for an event named event2.
                        skanim.AnimationState.SetAnimation(22, "switch2", false);
                        // Shares the a_missionsComplete tally and its cap of 100 with the other
                        // two slots.
                        values.a_missionsComplete += 1;
                        if (values.a_missionsComplete >= 100)
                        {
                            values.a_missionsComplete = 100;
                            if (values.A2 == false)
                            {
                                values.A2 = true;
                               
                            }
                        }
                    }
                }

                if (hit.transform.name == "get3")
                {
                    // Slot 3 claim uses canClaim3 and switch3 on track 23.
                    if (canClaim3)
                    {
                        AudioManager.instance.PlaySound("Click");
                        AudioManager.instance.PlaySound("Coins");
                        canClaim3 = false;
                        // The payout for slot 3 follows once an event named event3 arrives.
                        skanim.AnimationState.SetAnimation(23, "switch3", false);
                        // Third path into the shared claim tally; A2 is raised once it reaches
                        // 100.
                        values.a_missionsComplete += 1;
                        if (values.a_missionsComplete >= 100)
                        {
                            values.a_missionsComplete = 100;
                            if (values.A2 == false)
                            {
                                values.A2 = true;
                               
                            }
                        }
                    }
                }
            }
        }
    }
}
