/*
 * Fills SelectManager's display fields with text in the language named by values.cur_lang. The
 * text covers a six-line stats label, five hero bios, eleven perk captions and fifteen skill
 * captions, along with eight art_a*_frame values. The ten language codes are checked in one
 * if/else-if chain, so at most one branch runs. A code that matches none leaves every per-language
 * field as it was. After the chain, art_a9_frame to art_a16_frame, the h_hero*Frame values and the
 * h*SkillsFrame values are set to the same constants whatever the language. Apart from
 * s_labels.text, the method only stores strings and floats, so anything that shows them picks up a
 * new language only when it next reads these fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing.Security;
using UnityEngine.Purchasing;

public partial class SelectManager : MonoBehaviour
{

    /// <summary>
    /// Takes no arguments and returns nothing; its whole effect is the state of the fields it
    /// assigns, so it has to be called again after values.cur_lang changes for the new language to
    /// show. values must refer to an object when this runs, since cur_lang is read at the first
    /// comparison before any field is touched. Within the matched branch, s_labels is used first,
    /// so if it were null the method would stop there and leave every other field for that branch
    /// unchanged.
    /// </summary>
    public void SetLang() {

        // String == in C# is an ordinal, case-sensitive comparison, so "EN" or "en " matches no
        // branch and falls through to the shared assignments after the chain. A null cur_lang also
        // matches nothing and does not throw. The codes in the chain are all different, so the
        // order of the branches does not change which one runs.
        if (values.cur_lang == "en") //english
        {
            // Six captions are joined with "\n" into one string, one per line, in the order level,
            // score, bosses, deaths, gold, crystals. Every branch builds exactly six lines in this
            // order, so a change to the count or order in one language has to be made in all ten
            // to keep them aligned.
            s_labels.text = "Max lvl:" + "\n" + "Max score:" + "\n" + "Bosses killed:" + "\n" + "Total deaths:" + "\n" + "Gold earned:" + "\n" + "Crystals earned:";
            // In the en, ua and ru branches the eight art_a*_frame values are copied from
            // per-language fields such as art_a1_en, whose values are not set in this method. The
            // other seven branches assign literal floats instead, so their values are fixed here.
            art_a1_frame = art_a1_en;
            art_a2_frame = art_a2_en;
            art_a3_frame = art_a3_en;
            art_a4_frame = art_a4_en;
            art_a5_frame = art_a5_en;
            art_a6_frame = art_a6_en;
            art_a7_frame = art_a7_en;
            art_a8_frame = art_a8_en;

            // Each bio starts with a rich-text title, <size=90><color=#27b1ff>, then "\n" and the
            // body text. The tags only take effect if whatever displays the string renders Unity
            // rich text; otherwise they appear literally. Every branch keeps this prefix, so only
            // the title word and the body change between languages.
            hero1desc = "<size=90><color=#27b1ff>knight</color></size>" +
                "\n" + "He got unbreakable faith, but not so unbreakable shield and nothing else to do.Except finding troubles on his own... Sword.";
           
            hero2desc = "<size=90><color=#27b1ff>WEREWOLF</color></size>" +
                "\n" + "Is werewolf some sort of a pet to himself? Nobody ever thought about it, hearing the hungry howl under a full moon. The truth is out there...";
            
            hero3desc = "<size=90><color=#27b1ff>NECROMANCER</color></size>" +
                "\n" + "His darkest Majesty doesn't like competitors in creating horror and chaos.He want  all dungeon monsters destroyed.But...it kinda makes him a good guy, isnt it ? ";

            hero4desc = "<size=90><color=#27b1ff>BERSERKER</color></size>" +
                "\n" + "The Last of his kind seeking for a battle in malicious dungeons... No armor. No excuses. No gods left. Just a deathful symphony of axes.";

            // hero5desc is the last of the five bios. Like the others, it is overwritten in every
            // branch, so no bio survives from an earlier language once a known code is selected.
            hero5desc = "<size=90><color=#27b1ff>VALKYRIE</color></size>" +
                "\n" + "Was it a dream? Yes, your last. This murderous cold-blooded beauty leaves no witnesses. She decides whether you die or not today. To Valhalla!";
           

            // The perk captions are plain strings with no markup. Hero 3 has three perk fields and
            // every other hero has two, eleven in all. Each branch assigns all eleven.
            hero1perk1 = "15% to block any damage";
           
            hero1perk2 = "Armor gives you extra +1";
           
            hero2perk1 = "Food regenerate more HP";
            
            hero2perk2 = "More EXP in wolf form";
          
            hero3perk1 = "Plague heals you";
           
            hero3perk2 = "Regen from undeads";
           
            // hero3perk3 exists only for hero 3. A new perk field added for another hero would
            // have to be assigned in all ten branches, or it would keep whatever value it had
            // before the call.
            hero3perk3 = "Food hurts you";
          
            hero4perk1 = "Converts armor into HP";
           
            hero4perk2 = "Max HP bonuses is doubled";
        
            hero5perk1 = "Hits 2 targets";
           
            hero5perk2 = "Can't die if enemy has the same hp";

            // Each skill caption uses a size-62 title in #FFC425FF, an eight-digit hex colour
            // whose last pair FF is full alpha, followed by "\n" and a one-line description. There
            // are fifteen fields, three per hero, from h1s1desc to h5s3desc.
            h1s1desc ="<size=62><color=#FFC425FF>POWER STRIKE</color></size>" + "\n" +
                "Deals damage to a card";
            h1s2desc = "<size=62><color=#FFC425FF>RUSH</color></size>" + "\n" +
                 "Charge directly through cards";
            h1s3desc ="<size=62><color=#FFC425FF>ARMOR RECOVERY</color></size>" + "\n" +
                "Restores random value of armor";

            // The hero-2 skills follow the same h<hero>s<slot>desc naming as hero 1. The first
            // digit picks the hero and the second the slot, so h2s1desc is hero 2's first skill.
            h2s1desc = "<size=62><color=#FFC425FF>TRANSFORMATION</color></size>" + "\n" +
                "Transform into a wolf form with bonus HP";
            h2s2desc = "<size=62><color=#FFC425FF>FURY CLAWS</color></size>" + "\n" +
                "Deals damage and regenerate HP";
            h2s3desc = "<size=62><color=#FFC425FF>HOWL</color></size>" + "\n" +
                "Grants bonus HP for a short period";

            h3s1desc = "<size=62><color=#FFC425FF>HEX</color></size>" + "\n" +
                "Transforms a card into a sheep with 1 HP";
            h3s2desc = "<size=62><color=#FFC425FF>TELEPORT</color></size>" + "\n" +
                "Teleport to a random location";
            h3s3desc = "<size=62><color=#FFC425FF>CHAOS METEOR</color></size>" + "\n" +
                "Calls down a meteor at random enemy";

            h4s1desc = "<size=62><color=#FFC425FF>WILD AXES</color></size>" + "\n" +
                "Throws an axe that bounce to nearby cards";
            h4s2desc = "<size=62><color=#FFC425FF>SACRIFICE</color></size>" + "\n" +
                "Destroys a card and sacrifice 1 maximum HP";
            h4s3desc = "<size=62><color=#FFC425FF>HP RECOVERY</color></size>" + "\n" +
                "Restores random value of HP";

            // h5s1desc to h5s3desc close the fifteen skill fields for this language. Nothing
            // clears these fields before the chain, so leaving one out of a branch would keep the
            // previous language's text in it.
            h5s1desc = "<size=62><color=#FFC425FF>THUNDER STRIKE</color></size>" + "\n" +
                "Does more damage the less HP you have";
            h5s2desc = "<size=62><color=#FFC425FF>GODS FEAST</color></size>" + "\n" +
                "Buffs all HP and Armor cards";
            h5s3desc = "<size=62><color=#FFC425FF>FALLEN SOULS</color></size>" + "\n" +
                "Transforms the kills into HP";
        }
        else if (values.cur_lang == "ua")
        {
            // Runs only when cur_lang is exactly "ua". The stats label keeps the same six lines in
            // the same order as the en branch, with Ukrainian captions.
            s_labels.text = "Макс. рівень:" + "\n" + "Макс. очки:" + "\n" + "Вбито босів:" + "\n" + "Кількість смертей:" + "\n" + "Золото:" + "\n" + "Кристали:";
            // Like en, this branch copies the art_a*_frame values from the *_ua fields rather than
            // using literals. Whatever those fields hold at call time is what ends up in
            // art_a1_frame to art_a8_frame.
            art_a1_frame = art_a1_ua;
            art_a2_frame = art_a2_ua;
            art_a3_frame = art_a3_ua;
            art_a4_frame = art_a4_ua;
            art_a5_frame = art_a5_ua;
            art_a6_frame = art_a6_ua;
            art_a7_frame = art_a7_ua;
            art_a8_frame = art_a8_ua;

            // Same bio layout as en: the title is wrapped in the size-90 and #27b1ff tags, and the
            // body follows a single "\n". All five bio fields are set in this branch.
            hero1desc = "<size=90><color=#27b1ff>ЛИЦАР</color></size>" +"\n" +
                "Має незламну віру, проте не зовсім незламний щит і нічим більше зайнятись.Окрім знаходження пригод на свій...Меч.";
           hero2desc = "<size=90><color=#27b1ff>Перевертень</color></size>" + "\n" +
                "Чи є перевертень домашньою  тваринкою по відношенню до себе? Ніхто ніколи не замислювався над цим, почувши голодне виття під повним місяцем. Істина десь поруч....";
            hero3desc = "<size=90><color=#27b1ff>Некромант</color></size>" + "\n" +
                "Його Найтемніша Величність не терпить конкурентів у створенні жаху та хаосу.Він бажає знищити всіх монстрів підземелля. Але...хіба це не робить його трішки хорошим хлопцем ? ";
            hero4desc = "<size=90><color=#27b1ff>Берсерк</color></size>" + "\n" +
                "Останній з свого роду шукає битви у зловіщих підземеллях. Ніякої броні. Ніяких виправдань. Ніяких богів. Лише смертельна симфонія сокир.";
            hero5desc = "<size=90><color=#27b1ff>Валькірія</color></size>" + "\n" +
                "Це був сон? Так, твій останній. Ця вбивча холоднокровна краса не залишає свідків. Вона вирішує померти тобі сьогодні чи ні. До Валгалли!";

            // All eleven perk fields are assigned here, including hero3perk3, so switching from
            // another language replaces every perk caption.
            hero1perk1 = "15% шанс блоку шкоди";
            hero1perk2 = "Броня дає вам бонусне +1 очко";
            hero2perk1 = "Їжа відновлює більше ОЗ";
            hero2perk2 = "Більше досвіду в формі вовка";
            hero3perk1 = "Чума зцілює вас";
            hero3perk2 = "Зцілюється від нежиті";
            hero3perk3 = "Їжа шкодить вам";
            hero4perk1 = "Перетворює броню в ОЗ";
            hero4perk2 = "Макс. бонуси ОЗ подвоюються";
            hero5perk1 = "Вдаряє 2 цілі";
            hero5perk2 = "Не гине, якщо у противника такий самий показник життя";

            // The skill captions reuse the size-62 #FFC425FF title prefix. Only the text inside
            // the tags and after the line break differs from the en branch.
            h1s1desc = "<size=62><color=#FFC425FF>Силовий Удар</color></size>" + "\n" +
                "Завдає шкоди карті";
            h1s2desc = "<size=62><color=#FFC425FF>Натиск</color></size>" + "\n" +
                 "Кидається прямо через карти";
            h1s3desc = "<size=62><color=#FFC425FF>Відновлення Броні</color></size>" + "\n" +
                "Відновлює випадкове значення броні";

            h2s1desc = "<size=62><color=#FFC425FF>Трансформація</color></size>" + "\n" +
                "Перетворюється в форму вовка з бонусними ОЗ";
            h2s2desc = "<size=62><color=#FFC425FF>Кігті Люті</color></size>" + "\n" +
                "Завдає шкоди і відновлює ОЗ";
            h2s3desc = "<size=62><color=#FFC425FF>Вой</color></size>" + "\n" +
                "Надає бонусні ОЗ на короткий період";

            h3s1desc = "<size=62><color=#FFC425FF>Наклеп</color></size>" + "\n" +
                "Перетворює карту в вівцю з 1 ОЗ";
            h3s2desc = "<size=62><color=#FFC425FF>Телепорт</color></size>" + "\n" +
                "Переміститись в випадкове місце";
            h3s3desc = "<size=62><color=#FFC425FF>Метеорит Хаосу</color></size>" + "\n" +
                "Закликає метеорит на випадкового ворога";

            h4s1desc = "<size=62><color=#FFC425FF>Дикі Сокири</color></size>" + "\n" +
                "Кидок сокири який відскакує до інших карт";
            h4s2desc = "<size=62><color=#FFC425FF>Жертва</color></size>" + "\n" +
                "Знищує карту і жертвує 1 макс.ОЗ";
            h4s3desc = "<size=62><color=#FFC425FF>Відновлення ОЗ</color></size>" + "\n" +
                "Відновлює випадкове значення ОЗ";

            // The last three captions of this branch complete hero 5's skills. With them, all
            // fifteen skill fields have been overwritten for "ua".
            h5s1desc = "<size=62><color=#FFC425FF>Грозовий Удар</color></size>" + "\n" +
                "чим менше життя, тим більше наносить шкоди";
            h5s2desc = "<size=62><color=#FFC425FF>Бенкет Богів</color></size>" + "\n" +
                "посилює всі карти здоровя та броні на полі";
            h5s3desc = "<size=62><color=#FFC425FF>Полеглі Душі</color></size>" + "\n" +
                "трансформує вбивства у очки здоровя";
        }
        else if (values.cur_lang == "ru")
        {
            // Reached only for the exact code "ru". Again six "\n"-separated captions in the fixed
            // order, so the number of lines in s_labels matches every other branch.
            s_labels.text = "Макс. уровень:" + "\n" + "Макс. очков:" + "\n" + "Убито боссов:" + "\n" + "Количество смертей:" + "\n" + "Золото:" + "\n" + "Кристаллы:";
            // The third and last branch that reads art_a*_frame values from per-language fields,
            // here the *_ru set. From the next branch on, these values are literals.
            art_a1_frame = art_a1_ru;
            art_a2_frame = art_a2_ru;
            art_a3_frame = art_a3_ru;
            art_a4_frame = art_a4_ru;
            art_a5_frame = art_a5_ru;
            art_a6_frame = art_a6_ru;
            art_a7_frame = art_a7_ru;
            art_a8_frame = art_a8_ru;

            // Five bios, each with the same rich-text title prefix. Only the strings differ from
            // the other branches, not the structure.
            hero1desc = "<size=90><color=#27b1ff>Рыцарь</color></size>" + "\n" +
                 "Имеет несокрушимую веру, однако не совсем несокрушимый щит и нечем больше заняться.Кроме нахождения приключений на свой...Меч.";
            hero2desc = "<size=90><color=#27b1ff>Оборотень</color></size>" + "\n" +
                "Домашнее животное ли оборотень по отношению к себе? Никто никогда не задумывался над этим, услышав голодный  вой под полной луной. Истина где-то рядом....";
            hero3desc = "<size=90><color=#27b1ff>Некромант</color></size>" + "\n" +
                "Его Темнейшее Величество не терпит конкурентов в создании ужаса и хаоса. Он желает уничтожить всех монстров подземелья.Но...разве это не делает его немного хорошим парнем ? ";
            hero4desc = "<size=90><color=#27b1ff>Берсерк</color></size>" + "\n" +
                "Последний из своего рода ищет битвы в зловещих подземельях. Никакой брони. Никаких оправданий. Никаких больше богов.Лишь смертельная симфония топоров.";
            hero5desc = "<size=90><color=#27b1ff>Валькирия</color></size>" + "\n" +
                "Это был сон? Да, твой последний. Эта убийственная хладнокровная красота не оставляет свидетелей. Она решает умереть тебе сегодня или нет. К Валгаллы!";

            // The eleven perk captions for "ru", in the same field order as the other branches:
            // two for hero 1, two for hero 2, three for hero 3, two each for heroes 4 and 5.
            hero1perk1 = "15% шанс блока урона";
            hero1perk2 = "Броня дает вам бонусное +1 очко";
            hero2perk1 = "Пища регенерирует больше ОЗ";
            hero2perk2 = "Больше опыта в форме волка";
            hero3perk1 = "Чума исцеляет вас";
            hero3perk2 = "Исцеляется от нежити";
            hero3perk3 = "Пища вредит вам";
            hero4perk1 = "Превращает броню в ОЗ";
            hero4perk2 = "Макс. бонусы ОЗ удваиваются";
            hero5perk1 = "Ударяет 2 цели";
            hero5perk2 = "Не погибает, если у противника такой же показатель жизни";

            // The fifteen "ru" skill captions, three per hero, in slot order.
            h1s1desc = "<size=62><color=#FFC425FF>Силовой Удар</color></size>" + "\n" +
                "Наносит урон карте";
            h1s2desc = "<size=62><color=#FFC425FF>Натиск</color></size>" + "\n" +
                 "Бросается прямо через карты";
            h1s3desc = "<size=62><color=#FFC425FF>Восстановление Брони</color></size>" + "\n" +
                "Восстанавливает случайное значение брони";

            h2s1desc = "<size=62><color=#FFC425FF>Трансформация</color></size>" + "\n" +
                "Преобразуется в форму волка с бонусными ОЗ";
            h2s2desc = "<size=62><color=#FFC425FF>Когти Ярости</color></size>" + "\n" +
                "Наносит урон и восстанавливает ОЗ";
            h2s3desc = "<size=62><color=#FFC425FF>Вой</color></size>" + "\n" +
                "Дает бонусные ОЗ на короткий период";

            h3s1desc = "<size=62><color=#FFC425FF>Наговор</color></size>" + "\n" +
                "Преобразует карту в овцу с 1 ОЗ";
            h3s2desc = "<size=62><color=#FFC425FF>Телепорт</color></size>" + "\n" +
                "Переместится в случайное место";
            h3s3desc = "<size=62><color=#FFC425FF>Метеорит Хаоса</color></size>" + "\n" +
                "Призывает метеорит на случайного врага";

            h4s1desc = "<size=62><color=#FFC425FF>Дикие Топоры</color></size>" + "\n" +
                "Бросок топора который отскакивает к другим картам";
            h4s2desc = "<size=62><color=#FFC425FF>Жертва</color></size>" + "\n" +
                "Уничтожает карту и жертвует 1 макс.ОЗ";
            h4s3desc = "<size=62><color=#FFC425FF>Восстановление ОЗ</color></size>" + "\n" +
                "Восстанавливает случайное значение ОЗ";

            // The hero-5 captions end the "ru" branch. After them control goes straight to the
            // shared assignments below the chain.
            h5s1desc = "<size=62><color=#FFC425FF>Грозовой удар</color></size>" + "\n" +
                "чем меньше жизни, тем больше наносит вреда";
            h5s2desc = "<size=62><color=#FFC425FF>Пир богов</color></size>" + "\n" +
                "усиливает все карты здоровья и брони на поле";
            h5s3desc = "<size=62><color=#FFC425FF>падшие Души</color></size>" + "\n" +
                "трансформирует убийства в очки здоровья";
        }

        else if (values.cur_lang == "pl")
        {
            // The stats label for the "pl" code, six captions in the usual order.
            s_labels.text = "Maks. poziom:" + "\n" + "Maks. wynik:" + "\n" + "Bossowie zabici:" + "\n" + "Łączna liczba zgonów:" + "\n" + "Zarobione złoto:" + "\n" + "Zdobyte kryształy:";
            // The first branch with literal art_a*_frame values. Its eight numbers run from
            // 0.85333335 to 1.0866666 in steps of about 0.0333 (0.88666666 − 0.85333335 ≈ 0.0333).
            // Digits such as 0.88666666 are float approximations, so two values that look equal on
            // paper may not compare equal exactly.
            art_a1_frame = 0.85333335f;
            art_a2_frame = 0.88666666f;
            art_a3_frame = 0.92f;
            art_a4_frame = 0.9533333f;
            art_a5_frame = 0.9866667f;
            art_a6_frame = 1.02f;
            art_a7_frame = 1.0533334f;
            // The next branch starts at 1.12, which is 1.0866666 + 0.0333. Each of the seven
            // literal blocks (pl, sp, sb, fn, pt, ro, it) begins one step after the previous one
            // ends, giving one unbroken run up to 2.6866667. art_a9_frame at 2.72 continues that
            // run after the chain.
            art_a8_frame = 1.0866666f;

            // The "pl" bios, each keeping the size-90, #27b1ff title prefix followed by "\n".
            hero1desc = "<size=90><color=#27b1ff>Rycerz</color></size>" + "\n" +
                 "Ma niezłomną wiarę, jednak jego tarcza nie do końca jest taka niezłomna i nie ma on więcej nic do roboty,  prócz odnalezienia nieprzyjemności na swój własny... Miecz.";
            hero2desc = "<size=90><color=#27b1ff>Wiłkołak</color></size>" + "\n" +
                "Czy wiłkołak jest domowym zwierzątkiem w stosunku do siebie? Nikt nigdy nie zastanawiał się nad tym, usłyszawszy głodne wycie pod pełnia księżyca. Prawda już prawie tu ...";
            hero3desc = "<size=90><color=#27b1ff>Czarownik</color></size>" + "\n" +
                "Jego najciemniejsza mość nie cierpi konkurencji w tworzeniu chaosu. On życzy zniszczyć wszystkich potworów podziemia. Lecz...czy właśnie to nie sprawia, że on jest trochę dobrą osobą ? ";
            hero4desc = "<size=90><color=#27b1ff>Berserk</color></size>" + "\n" +
                "Ostatni ze swojego rodu w poszukiwaniu bitwy w złowieszczych podziemiach. Żadnych pancerzy, usprawiedliwień oraz żadnych więcej bogów. Tylko śmiertelna symfonia siekier.";
            hero5desc = "<size=90><color=#27b1ff>VALKYRIE</color></size>" + "\n" +
                "Was it a dream? Yes, your last. This murderous cold-blooded beauty leaves no witnesses. She decides whether you die or not today. To Valhalla!";

            // The eleven perk captions for "pl". As in every branch, each perk field gets a value
            // here, so none is left over from the previous language.
            hero1perk1 = "15% aby zablokować jakiekolwiek obrażenia";
            hero1perk2 = "Pancerz daje dodatkowy +1 punkt";
            hero2perk1 = "Jedzenie regeneruje więcej HP";
            hero2perk2 = "Więcej doświadczenia w postaci wilka";
            hero3perk1 = "Plaga cię leczy";
            hero3perk2 = "Regen z nieumarłych";
            hero3perk3 = "Jedzenie ci szkodzi";
            hero4perk1 = "Przemienia pancerz na HP";
            hero4perk2 = "Maksymalne bonus HP podwojone";
            hero5perk1 = "Hits 2 targets";
            hero5perk2 = "Can't die if enemy has the same hp";

            // The fifteen "pl" skill captions with the shared size-62 title prefix.
            h1s1desc = "<size=62><color=#FFC425FF>Siłowy Cios</color></size>" + "\n" +
               "Zadaje obrażenia karcie";
            h1s2desc = "<size=62><color=#FFC425FF>Nacisk</color></size>" + "\n" +
                 "Ładuj bezpośrednio za pomocą kart";
            h1s3desc = "<size=62><color=#FFC425FF>Odzyskiwanie pancerza</color></size>" + "\n" +
                "Przywraca losową wartość pancerza";

            h2s1desc = "<size=62><color=#FFC425FF>Transformacja</color></size>" + "\n" +
                "Przekształć się w postać wilka z bonusowym HP";
            h2s2desc = "<size=62><color=#FFC425FF>Pazury Furii</color></size>" + "\n" +
                "Zadaje obrażenia i regeneruje HP";
            h2s3desc = "<size=62><color=#FFC425FF>Wycie</color></size>" + "\n" +
                "Daje bonusowe HP na krótki okres";

            h3s1desc = "<size=62><color=#FFC425FF>Klątwa</color></size>" + "\n" +
                "Przekształca kartę w owcę z 1 HP";
            h3s2desc = "<size=62><color=#FFC425FF>Teleportacja</color></size>" + "\n" +
                "Teleportuj się do przypadkowej lokalizacji";
            h3s3desc = "<size=62><color=#FFC425FF>Meteoryt Chaosu</color></size>" + "\n" +
                "Przywołuje meteor na przypadkowego wroga";

            h4s1desc = "<size=62><color=#FFC425FF>Dzikie Siekiery</color></size>" + "\n" +
                "Rzuca siekierą, która odbija się od pobliskich kart";
            h4s2desc = "<size=62><color=#FFC425FF>Ofiara</color></size>" + "\n" +
                "Niszczy kartę i ofiaruje 1 maksymalną ilość HP";
            h4s3desc = "<size=62><color=#FFC425FF>Odzyskiwanie HP</color></size>" + "\n" +
                "Przywraca losową wartość HP";

            // The hero-5 skill fields still get assigned here, which keeps the rule that a matched
            // branch writes all fifteen skill captions.
            h5s1desc = "<size=62><color=#FFC425FF>THUNDER STRIKE</color></size>" + "\n" +
                "Does more damage the less HP you have";
            h5s2desc = "<size=62><color=#FFC425FF>GODS FEAST</color></size>" + "\n" +
                "Buffs all HP and Armor cards";
            h5s3desc = "<size=62><color=#FFC425FF>FALLEN SOULS</color></size>" + "\n" +
                "Transforms the kills into HP";

        }

        else if (values.cur_lang == "sp")
        {
            // The stats label for "sp", whose captions are Spanish. Six lines, same order.
            s_labels.text = "Nivel máximo:" + "\n" + "Puntuación máxima:" + "\n" + "Jefes asesinados:" + "\n" + "Total de muertes:" + "\n" + "Oro obtenido:" + "\n" + "Cristales obtenidos:";
            // The second literal block, from 1.12 to 1.3533332 in steps of about 0.0333. For
            // example, 1.1533333 − 1.12 ≈ 0.0333, and 1.3533332 + 0.0333 ≈ 1.3866667, where the
            // "sb" block begins.
            art_a1_frame = 1.12f;
            art_a2_frame = 1.1533333f;
            art_a3_frame = 1.1866666f;
            art_a4_frame = 1.2199999f;
            art_a5_frame = 1.2533333f;
            art_a6_frame = 1.2866666f;
            art_a7_frame = 1.3199999f;
            art_a8_frame = 1.3533332f;

            // The five "sp" bios in the shared rich-text layout.
            hero1desc = "<size=90><color=#27b1ff>Caballero</color></size>" + "\n" +
                 "Tiene una fe irrompible, pero no un escudo tan irrompible y nada más que hacer.Excepto encontrar problemas para su...Espada.";
            hero2desc = "<size=90><color=#27b1ff>Hombre lobo</color></size>" + "\n" +
                "¿Es el hombre lobo una especie de mascota para él mismo? Nadie pensó en eso, escuchando el aullido hambriento bajo la luna llena. La verdad está ahí fuera...";
            hero3desc = "<size=90><color=#27b1ff>Nigromante</color></size>" + "\n" +
                "A su Majestad más oscura no le gustan los competidores en crear horror y caos. Él quiere que todos los monstruos de las mazmorras sean destruidos.Pero... ¿eso no lo convierte en un buen chico?";
            hero4desc = "<size=90><color=#27b1ff>Bersérker</color></size>" + "\n" +
                "El último de su especie busca una batalla en mazmorras maliciosas...Sin armadura. Sin excusas. Sin dioses que queden. Solo una sinfonía de hachas moribunda.";
            hero5desc = "<size=90><color=#27b1ff>VALKYRIE</color></size>" + "\n" +
                "Was it a dream? Yes, your last. This murderous cold-blooded beauty leaves no witnesses. She decides whether you die or not today. To Valhalla!";

            // The "sp" perk captions: all eleven fields, hero by hero.
            hero1perk1 = "15% para bloquear cualquier daño";
            hero1perk2 = "La armadura da un +1 punto adicional";
            hero2perk1 = "Los alimentos regeneran más PV";
            hero2perk2 = "Más experiencia en la forma de un lobo";
            hero3perk1 = "La peste te cura";
            hero3perk2 = "Regeneración de no-muertos";
            hero3perk3 = "La comida te hace daño";
            hero4perk1 = "Convierte la armadura en PV";
            hero4perk2 = "Los bonos de PV máximos se duplican";
            hero5perk1 = "Hits 2 targets";
            hero5perk2 = "Can't die if enemy has the same hp";

            // The fifteen "sp" skill captions, assigned in hero and slot order.
            h1s1desc = "<size=62><color=#FFC425FF>Ataque de Fuerza</color></size>" + "\n" +
                "Hace daño a una tarjeta";
            h1s2desc = "<size=62><color=#FFC425FF>Presión</color></size>" + "\n" +
                 "Cargar directamente a través de tarjetas";
            h1s3desc = "<size=62><color=#FFC425FF>Recuperación de armadura</color></size>" + "\n" +
                "Restaura el valor aleatorio de la armadura";

            h2s1desc = "<size=62><color=#FFC425FF>Transformación</color></size>" + "\n" +
                "Transformar en forma de lobo con PV adicional";
            h2s2desc = "<size=62><color=#FFC425FF>Garras de Furia</color></size>" + "\n" +
                "Hace daño y regenera PV";
            h2s3desc = "<size=62><color=#FFC425FF>Aullido</color></size>" + "\n" +
                "Concede bonus PVpor un corto período";

            h3s1desc = "<size=62><color=#FFC425FF>Maleficio</color></size>" + "\n" +
                "Transforma una tarjeta e n una oveja con 1 PV";
            h3s2desc = "<size=62><color=#FFC425FF>Teletransporte</color></size>" + "\n" +
                "Teletransportarse a una ubicación aleatoria";
            h3s3desc = "<size=62><color=#FFC425FF>Meteorito del Caos</color></size>" + "\n" +
                "Invoca a un meteoro a un enemigo al azar";

            h4s1desc = "<size=62><color=#FFC425FF>Hachas Salvajes</color></size>" + "\n" +
                "Lanza un hacha que rebota en las cartas cercanas";
            h4s2desc = "<size=62><color=#FFC425FF>Sacrificio</color></size>" + "\n" +
                "Destruye una carta y sacrifica 1 PV máximo";
            h4s3desc = "<size=62><color=#FFC425FF>Recuperación PV</color></size>" + "\n" +
                "Restaura el valor aleatorio de PV";

            h5s1desc = "<size=62><color=#FFC425FF>THUNDER STRIKE</color></size>" + "\n" +
                "Does more damage the less HP you have";
            h5s2desc = "<size=62><color=#FFC425FF>GODS FEAST</color></size>" + "\n" +
                "Buffs all HP and Armor cards";
            h5s3desc = "<size=62><color=#FFC425FF>FALLEN SOULS</color></size>" + "\n" +
                "Transforms the kills into HP";
        }

        else if (values.cur_lang == "sb")
        {
            // The stats label for "sb", written in Serbian Cyrillic. It is still exactly six lines
            // joined by "\n".
            s_labels.text = "Макс. хиво:" + "\n" + "Највећи рекорд:" + "\n" + "Краљица убијено:" + "\n" + "Укупно пута погинуо:" + "\n" + "Освојио злата:" + "\n" + "Освојио кристала:";
            // The third literal block, from 1.3866667 to 1.62. Eight values one step of about
            // 0.0333 apart, since 1.3866667 + 7 × 0.0333 ≈ 1.62.
            art_a1_frame = 1.3866667f;
            art_a2_frame = 1.42f;
            art_a3_frame = 1.4533333f;
            art_a4_frame = 1.4866666f;
            art_a5_frame = 1.52f;
            art_a6_frame = 1.5533333f;
            art_a7_frame = 1.5866666f;
            art_a8_frame = 1.62f;

            // The "sb" bios. The title tags are identical to the other branches, so colour and
            // size stay consistent whatever the language.
            hero1desc = "<size=90><color=#27b1ff>Витез</color></size>" + "\n" +
                 "Његова воља је несаломива! Али штит не баш. И уопштено гледано, нема нешто паметно да ради.Осим да тражи невоље. Или оне траже њега";
            hero2desc = "<size=90><color=#27b1ff>Вукодлак</color></size>" + "\n" +
                "Да ли је вукодлак сам себи љубимац? Нико се то није запитао док га је слушао како завија на месец. Истина је негде тамо...";
            hero3desc = "<size=90><color=#27b1ff>Волшебник</color></size>" + "\n" +
                "Његово мрачно величанство не воли конкуренцију када су у питању страх и ужас.Он жели да сва чудовишта у тамници буду мртва.Али...на неки начин то га чини добрим момком...ваљда ? ";
            hero4desc = "<size=90><color=#27b1ff>Берсеркер</color></size>" + "\n" +
                "Последњи од своје врсте, тражи некога са ким ће укрстити оружије у страшним лагумима.Нема окопа. Нема изговора. И нема више Богова. Само цмртоносна симфонија секире.";
            hero5desc = "<size=90><color=#27b1ff>VALKYRIE</color></size>" + "\n" +
                "Was it a dream? Yes, your last. This murderous cold-blooded beauty leaves no witnesses. She decides whether you die or not today. To Valhalla!";

            // The eleven "sb" perk captions.
            hero1perk1 = "15% заштите од штете било које врсте";
            hero1perk2 = "Оклоп ти даје додатних +1";
            hero2perk1 = "Храна регенерише више животних поена";
            hero2perk2 = "Више искуствених поена добијаш од вукова";
            hero3perk1 = "Куга те лечи";
            hero3perk2 = "Регенеришеш се од немртвих";
            hero3perk3 = "Храна ти штети";
            hero4perk1 = "Претвара поене од оклопа у животне поене";
            hero4perk2 = "Дуплирани додатни максимални животни поени";
            hero5perk1 = "Hits 2 targets";
            hero5perk2 = "Can't die if enemy has the same hp";

            // The fifteen "sb" skill captions with the size-62 title prefix.
            h1s1desc = "<size=62><color=#FFC425FF>Моћни Ударац</color></size>" + "\n" +
                "Чини штету картама";
            h1s2desc = "<size=62><color=#FFC425FF>Налет</color></size>" + "\n" +
                 "Пролази кроз карте";
            h1s3desc = "<size=62><color=#FFC425FF>Обнављање оклопа</color></size>" + "\n" +
                "Обнавља насумичан број поена оклопа";

            h2s1desc = "<size=62><color=#FFC425FF>Трансформација</color></size>" + "\n" +
               "Трансформација у вука са додатним животним поенима";
            h2s2desc = "<size=62><color=#FFC425FF>Канџе Беса</color></size>" + "\n" +
                "Чиниш штету и регенеришеш се";
            h2s3desc = "<size=62><color=#FFC425FF>Завијање</color></size>" + "\n" +
                "Добијаш додатне животне поене одређени временски период";

            h3s1desc = "<size=62><color=#FFC425FF>Клетва</color></size>" + "\n" +
                "Трансформиши карту у овцу";
            h3s2desc = "<size=62><color=#FFC425FF>Телепорт</color></size>" + "\n" +
                "Телепортуј се на насумично место";
            h3s3desc = "<size=62><color=#FFC425FF>Метеор Хаоса</color></size>" + "\n" +
                "Метеор пада на насумично изабраног непријатеља";

            h4s1desc = "<size=62><color=#FFC425FF>Дивље Секире</color></size>" + "\n" +
                 "Бацаш секиру која се одбија о карте око тебе";
            h4s2desc = "<size=62><color=#FFC425FF>Жртва</color></size>" + "\n" +
                "Уништи карту и жртвуј максимално 1 животни поен";
            h4s3desc = "<size=62><color=#FFC425FF>Обнављање жп</color></size>" + "\n" +
                "Обнављање одређеног броја животних поена";

            h5s1desc = "<size=62><color=#FFC425FF>THUNDER STRIKE</color></size>" + "\n" +
                "Does more damage the less HP you have";
            h5s2desc = "<size=62><color=#FFC425FF>GODS FEAST</color></size>" + "\n" +
                "Buffs all HP and Armor cards";
            h5s3desc = "<size=62><color=#FFC425FF>FALLEN SOULS</color></size>" + "\n" +
                "Transforms the kills into HP";

        }

        else if (values.cur_lang == "fn")
        {
            // The stats label for "fn", whose captions are French. Six lines in the standard
            // order.
            s_labels.text = "Niveau max:" + "\n" + "Score max:" + "\n" + "Boss tués:" + "\n" + "Morts totales:" + "\n" + "Or gagné:" + "\n" + "Cristaux gagnés:";
            // The fourth literal block, from 1.6533333 to 1.8866667. It starts one step after
            // 1.62, where "sb" ended.
            art_a1_frame = 1.6533333f;
            art_a2_frame = 1.6866666f;
            art_a3_frame = 1.7199999f;
            art_a4_frame = 1.7533333f;
            art_a5_frame = 1.7866666f;
            art_a6_frame = 1.8199999f;
            art_a7_frame = 1.8533332f;
            art_a8_frame = 1.8866667f;

            // The "fn" bios in the shared size-90 title layout.
            hero1desc = "<size=90><color=#27b1ff>Chevalier</color></size>" + "\n" +
                 "Il avait une foi inébranlable, mais pas un bouclier incassable, et rien d'autre à faire. Sauf trouver des problèmes en brandissant son...épée.";
            hero2desc = "<size=90><color=#27b1ff>Loup-garou</color></size>" + "\n" +
                "Le loup-garou est-il une sorte d'animal de compagnie? Personne n'y a jamais pensé, surtout en entendant le hurlement affamé sous la pleine lune. La vérité est là-bas.";
            hero3desc = "<size=90><color=#27b1ff>Nécromancien</color></size>" + "\n" +
                "Sa Majesté la plus sombre n'aime pas les concurrents qui créent de l'horreur et du chaos.Il veut que tous les monstres des donjons soient détruits. Mais...ça ferait pas de lui un bon gars ça?";
            hero4desc = "<size=90><color=#27b1ff>Berserker</color></size>" + "\n" +
                "Le dernier de son genre à rechercher une bataille dans des donjons maudits...Pas d'armure. Pas d'excuses.Aucun dieu. Juste une symphonie mortelle de haches.";
            hero5desc = "<size=90><color=#27b1ff>VALKYRIE</color></size>" + "\n" +
                "Was it a dream? Yes, your last. This murderous cold-blooded beauty leaves no witnesses. She decides whether you die or not today. To Valhalla!";

            // The eleven perk captions for "fn".
            hero1perk1 = "15% de parer tout dégât";
            hero1perk2 = "L'armure vous donne +1 supplémentaire";
            hero2perk1 = "La nourriture régénère plus de Points de Vie";
            hero2perk2 = "Plus d'expérience sous forme de loup";
            hero3perk1 = "La peste vous guérit";
            hero3perk2 = "Régénération par les morts-vivants";
            hero3perk3 = "La nourriture vous blesse";
            hero4perk1 = "Convertit les Points d'Armure en Points de Vie";
            hero4perk2 = "Les bonus maximum des Points de Vie sont doublés";
            hero5perk1 = "Hits 2 targets";
            hero5perk2 = "Can't die if enemy has the same hp";

            // The fifteen "fn" skill captions.
            h1s1desc = "<size=62><color=#FFC425FF>Coup Puissant</color></size>" + "\n" +
                "Inflige des dégâts à une carte";
            h1s2desc = "<size=62><color=#FFC425FF>Rush</color></size>" + "\n" +
                 "Charge directement à travers des cartes";
            h1s3desc = "<size=62><color=#FFC425FF>Récupération d'armure</color></size>" + "\n" +
                "Restaure une valeur aléatoire d'armure ";

            h2s1desc = "<size=62><color=#FFC425FF>Transformation</color></size>" + "\n" +
                "Transforme en une forme de loup avec un bonus de Points de Vie";
            h2s2desc = "<size=62><color=#FFC425FF>Griffes enragées</color></size>" + "\n" +
                "Inflige des dégats et régénère des Points de Vie";
            h2s3desc = "<size=62><color=#FFC425FF>Hurlement</color></size>" + "\n" +
                "Attribue un bonus de Points de Vie pour un court moment";

            h3s1desc = "<size=62><color=#FFC425FF>Sorcellerie</color></size>" + "\n" +
                "Transforme une carte en mouton avec 1 Point de Vie";
            h3s2desc = "<size=62><color=#FFC425FF>Téléportation</color></size>" + "\n" +
                "Téléporte à un endroit aléatoire";
            h3s3desc = "<size=62><color=#FFC425FF>Météore du Chaos</color></size>" + "\n" +
                "Invoque un météore sur un ennemi aléatoire";

            h4s1desc = "<size=62><color=#FFC425FF>Haches sauvages</color></size>" + "\n" +
                "Lance une hache qui rebondit sur les cartes voisines";
            h4s2desc = "<size=62><color=#FFC425FF>Sacrifice</color></size>" + "\n" +
                "Détruit une carte et sacrifie 1 Point de Vie maximum";
            h4s3desc = "<size=62><color=#FFC425FF>Récupération de Points de Vie</color></size>" + "\n" +
                "Restaure une valeur aléatoire de Points de Vie";

            h5s1desc = "<size=62><color=#FFC425FF>THUNDER STRIKE</color></size>" + "\n" +
                "Does more damage the less HP you have";
            h5s2desc = "<size=62><color=#FFC425FF>GODS FEAST</color></size>" + "\n" +
                "Buffs all HP and Armor cards";
            h5s3desc = "<size=62><color=#FFC425FF>FALLEN SOULS</color></size>" + "\n" +
                "Transforms the kills into HP";

        }

        else if (values.cur_lang == "pt")
        {
            // The stats label for "pt", six captions in Portuguese in the usual order.
            s_labels.text = "Nível máximo:" + "\n" + "Pontuação máxima:" + "\n" + "Chefões mortos:" + "\n" + "Total de mortes:" + "\n" + "Ouro ganho:" + "\n" + "Cristais ganhos:";
            // The fifth literal block, from 1.92 to 1.9533333 and on to 2.1533332. 1.8866667 +
            // 0.0333 ≈ 1.92 links it to the "fn" block.
            art_a1_frame = 1.92f;
            art_a2_frame = 1.9533333f;
            art_a3_frame = 1.9866666f;
            art_a4_frame = 2.02f;
            art_a5_frame = 2.0533333f;
            art_a6_frame = 2.0866666f;
            art_a7_frame = 2.12f;
            art_a8_frame = 2.1533332f;

            // The "pt" bios, each a tagged title plus "\n" plus the body.
            hero1desc = "<size=90><color=#27b1ff>Cavaleiro</color></size>" + "\n" +
                 "Ele tem fé inquebrável, mas um escudo não tão inquebrável e nada mais à fazer. Exceto encontrar problemas em sua própria... Espada. ";
            hero2desc = "<size=90><color=#27b1ff>Lobisomem</color></size>" + "\n" +
                "É o lobisomem um tipo de animal de estimação para ele mesmo? Ninguém nunca pensou sobre isto, ouvindo o uivo faminto sob a lua cheia. A verdade está lá fora...";
            hero3desc = "<size=90><color=#27b1ff>Necromante</color></size>" + "\n" +
                "Sua Majestade sombria não gosta de competidores em criar horror e caos. Ele quer todos os monstros da masmorra destruídos. Mas...isso meio que faz dele um bom garoto, não é?";
            hero4desc = "<size=90><color=#27b1ff>Berserker</color></size>" + "\n" +
                "O Último de seu tipo procurando por uma batalha em masmorras malígnas... Sem armadura.Sem desculpas. Sem deus restantes.Só uma sinfonia mortal de machados.";
            hero5desc = "<size=90><color=#27b1ff>VALKYRIE</color></size>" + "\n" +
                "Was it a dream? Yes, your last. This murderous cold-blooded beauty leaves no witnesses. She decides whether you die or not today. To Valhalla!";
            // The eleven "pt" perk captions.
            hero1perk1 = "15% de bloqueio a qualquer dano";
            hero1perk2 = "Armadura te dá extras +1";
            hero2perk1 = "Comida regenera mais pontos de vida";
            hero2perk2 = "Mais experiência em forma de lobo";
            hero3perk1 = "Praga te cura";
            hero3perk2 = "Regeneração de mortos-vivos";
            hero3perk3 = "Comida te machuca";
            hero4perk1 = "Converte armadura em pontos de vida";
            hero4perk2 = "Máximo de bônus de pontos de vida é dobrado";
            hero5perk1 = "Hits 2 targets";
            hero5perk2 = "Can't die if enemy has the same hp";

            // The fifteen "pt" skill captions.
            h1s1desc = "<size=62><color=#FFC425FF>Poder de ataque</color></size>" + "\n" +
                "Causa dano a uma carta";
            h1s2desc = "<size=62><color=#FFC425FF>Pressa</color></size>" + "\n" +
                 "Passa diretamente pelas cartas";
            h1s3desc = "<size=62><color=#FFC425FF>Recuperação de Armadura</color></size>" + "\n" +
                "Restaura um valor aleatório de armadura";

            h2s1desc = "<size=62><color=#FFC425FF>Tranformação</color></size>" + "\n" +
                "Transformação em forma de lobo com pontos de vida bônus";
            h2s2desc = "<size=62><color=#FFC425FF>Garras de Fúria</color></size>" + "\n" +
                "Causa dano e regenera pontos de vida";
            h2s3desc = "<size=62><color=#FFC425FF>Uivo</color></size>" + "\n" +
                "Garante pontos de vida bônus por um curto período";

            h3s1desc = "<size=62><color=#FFC425FF>Magia</color></size>" + "\n" +
                "Transforma uma carta em uma ovelha com 1 ponto de vida";
            h3s2desc = "<size=62><color=#FFC425FF>Teleporte</color></size>" + "\n" +
                "Teleporta para uma localização aleatória";
            h3s3desc = "<size=62><color=#FFC425FF>Meteoro de caos</color></size>" + "\n" +
                "Chama um meteoro para um inimígo aleatório";

            h4s1desc = "<size=62><color=#FFC425FF>Machados Selvagens</color></size>" + "\n" +
                "Throws an axe that bounce to nearby cards";
            h4s2desc = "<size=62><color=#FFC425FF>Sacrifício</color></size>" + "\n" +
                "Destrói uma carta e sacrifíca 1 máximo de pontos de vida";
            h4s3desc = "<size=62><color=#FFC425FF>Recuperação de pontos de vida</color></size>" + "\n" +
                "Recupera um valor aleatório de pontos de vida";

            h5s1desc = "<size=62><color=#FFC425FF>THUNDER STRIKE</color></size>" + "\n" +
                "Does more damage the less HP you have";
            h5s2desc = "<size=62><color=#FFC425FF>GODS FEAST</color></size>" + "\n" +
                "Buffs all HP and Armor cards";
            h5s3desc = "<size=62><color=#FFC425FF>FALLEN SOULS</color></size>" + "\n" +
                "Transforms the kills into HP";
        }

        else if (values.cur_lang == "ro")
        {
            // The stats label for "ro", six Romanian captions in the standard order.
            s_labels.text = "Level Maxim:" + "\n" + "Scor Maxim:" + "\n" + "Boși învinși:" + "\n" + "Înfrângeri totale:" + "\n" + "Bani câștigați:" + "\n" + "Cristale câștigate:";
            // The sixth literal block, from 2.1866667 to 2.4199998. Trailing digits such as
            // 2.3866665 are float rounding of the same step of about 0.0333.
            art_a1_frame = 2.1866667f;
            art_a2_frame = 2.22f;
            art_a3_frame = 2.2533333f;
            art_a4_frame = 2.2866666f;
            art_a5_frame = 2.32f;
            art_a6_frame = 2.3533332f;
            art_a7_frame = 2.3866665f;
            art_a8_frame = 2.4199998f;

            // The "ro" bios with the shared title prefix.
            hero1desc = "<size=90><color=#27b1ff>Cavaler</color></size>" + "\n" +
                 "Are o credință imbatabilă, însă nu și un scut imbatabil precum și nimic altceva  mai bun de făcut. Cu excepția găsirii de buclucuri cu a lui... sabie.";
            hero2desc = "<size=90><color=#27b1ff>Vârcolac</color></size>" + "\n" +
                "Îi vârcolacul un fel de animal de companie pentru el însuși? Nimeni nu s-a gândit la asta, auzind urletul flămânzit sub luna plină. Adevărul e undeva acolo...";
            hero3desc = "<size=90><color=#27b1ff>Necromant</color></size>" + "\n" +
                "Maiestății sale Întunecate nu-i plac competitorii în crearea de horror și haos. Vrea toți monștrii din temniță distruși. Dar...îl face pe el tipul cel bun, nu-i așa ? ";
            hero4desc = "<size=90><color=#27b1ff>Berserker</color></size>" + "\n" +
                "Ultimul din neamul său, caută bătălii în temnițe malițioase...Fără armură. Fără scuze.Fără zei rămași.Doar o simfonie nimicitoare de topoare.";
            hero5desc = "<size=90><color=#27b1ff>VALKYRIE</color></size>" + "\n" +
                "Was it a dream? Yes, your last. This murderous cold-blooded beauty leaves no witnesses. She decides whether you die or not today. To Valhalla!";
            // All eleven perk fields for "ro".
            hero1perk1 = "15% șansă blocare la orice rană";
            hero1perk2 = "Armura îți dă +1 extra";
            hero2perk1 = "Mâncarea regenerează mai mult HP";
            hero2perk2 = "Mai multă experiență în deghizare de lup ";
            hero3perk1 = "Ciuma te vindecă";
            hero3perk2 = "Regenerare de la nemorți";
            hero3perk3 = "Mâncarea îți face rău";
            hero4perk1 = "Convertește armura în HP";
            hero4perk2 = "Bonusul de Maxim HP îi dublat";
            hero5perk1 = "Hits 2 targets";
            hero5perk2 = "Can't die if enemy has the same hp";

            // The fifteen "ro" skill captions.
            h1s1desc = "<size=62><color=#FFC425FF>Lovitura Puterii</color></size>" + "\n" +
                "Provoacă rană unei cărți";
            h1s2desc = "<size=62><color=#FFC425FF>Grăbire</color></size>" + "\n" +
                 "Treci direct printre cărți";
            h1s3desc = "<size=62><color=#FFC425FF>Restabilire Armură</color></size>" + "\n" +
                "Restaurează o valoare aleatorie la armură";

            h2s1desc = "<size=62><color=#FFC425FF>Transformare</color></size>" + "\n" +
                "Transformare în lup cu HP bonus";
            h2s2desc = "<size=62><color=#FFC425FF>Ghearele Furiei</color></size>" + "\n" +
                "Provoacă răni și regenerează HP";
            h2s3desc = "<size=62><color=#FFC425FF>Urlet</color></size>" + "\n" +
                "Oferă HP bonus pentru o scurtă durată";

            h3s1desc = "<size=62><color=#FFC425FF>Hex</color></size>" + "\n" +
                "Transformă o carte într-o oaie cu 1 HP";
            h3s2desc = "<size=62><color=#FFC425FF>Teleportare</color></size>" + "\n" +
                "Teleportare la o locație aleatorie";
            h3s3desc = "<size=62><color=#FFC425FF>Meteorul Haosului</color></size>" + "\n" +
                "Cheamă un meteor la un inamic aleatoriu";

            h4s1desc = "<size=62><color=#FFC425FF>Topoarele Sălbatice</color></size>" + "\n" +
                "Aruncă un topor care izbește cărțile adiacente";
            h4s2desc = "<size=62><color=#FFC425FF>Sacrificiu</color></size>" + "\n" +
                "Distruge o carte și sacrifică 1 HP maxim";
            h4s3desc = "<size=62><color=#FFC425FF>Restabilire HP</color></size>" + "\n" +
                "Restaurează o valoare aleatorie la HP";

            h5s1desc = "<size=62><color=#FFC425FF>THUNDER STRIKE</color></size>" + "\n" +
                "Does more damage the less HP you have";
            h5s2desc = "<size=62><color=#FFC425FF>GODS FEAST</color></size>" + "\n" +
                "Buffs all HP and Armor cards";
            h5s3desc = "<size=62><color=#FFC425FF>FALLEN SOULS</color></size>" + "\n" +
                "Transforms the kills into HP";
        }

        else if (values.cur_lang == "it")
        {
            // The stats label for "it", six Italian captions. This is the last branch in the
            // chain, so any code other than the ten listed falls through to the shared assignments
            // without changing the text fields.
            s_labels.text = "Livello Massimo:" + "\n" + "Miglior Punteggio:" + "\n" + "Boss Sconfitti:" + "\n" + "Morti totali:" + "\n" + "Oro Guadagnato:" + "\n" + "Cristalli Guadagnati:";
            // The seventh and last literal block, from 2.4533334 to 2.6866667. Adding one more
            // step of about 0.0333 gives 2.72, the value art_a9_frame gets right after the chain.
            art_a1_frame = 2.4533334f;
            art_a2_frame = 2.4866667f;
            art_a3_frame = 2.52f;
            art_a4_frame = 2.5533333f;
            art_a5_frame = 2.5866666f;
            art_a6_frame = 2.62f;
            art_a7_frame = 2.6533332f;
            art_a8_frame = 2.6866667f;

            // The "it" bios in the same rich-text layout as the other branches.
            hero1desc = "<size=90><color=#27b1ff>Cavaliere</color></size>" + "\n" +
                 "La fede che lo guida è indistruttibile ! lo stesso non si può dire del suo scudo.. Quando finisce nei guai di solito è perché non si è infilato la spada nel...fodero..";
            hero2desc = "<size=90><color=#27b1ff>Lupo Mannaro</color></size>" + "\n" +
                "Ma i lupi mannari sono gli animali domestici di se stessi ? Nessuno ci ha mai pensato.Riuscite a sentire il frenetico ululato sotto la luna piena ? La verità è ancora la fuori.... ";
            hero3desc = "<size=90><color=#27b1ff>Necromante</color></size>" + "\n" +
                "E' l'indiscusso principe del chaos e dell'orrore. Esplora i dungeon solo distruggere tutti mostri sul suo cammino. Direi che.. Visto cosi sembra quasi un bravo ragazzo, no ? ";
            hero4desc = "<size=90><color=#27b1ff>Berserker</color></size>" + "\n" +
                "La guerra e la Distruzione erano la sua unica ragione di vita, Ma ormai sono rimasti solo i dungeon pieni di mostri. Nesuna armatura, nessuna scusa, ucciderebbe anche gli dei pur di suonare la sua sanguinosa sinfonia di asce";
            hero5desc = "<size=90><color=#27b1ff>VALKYRIE</color></size>" + "\n" +
                "Was it a dream? Yes, your last. This murderous cold-blooded beauty leaves no witnesses. She decides whether you die or not today. To Valhalla!";
            // The eleven "it" perk captions.
            hero1perk1 = "15% di possibilità di bloccare ogni danno";
            hero1perk2 = "l'armatura ti da un +1 extra";
            hero2perk1 = "il cibo rigenera più Hp";
            hero2perk2 = "ottieni più Esperienza in forma Lupo";
            hero3perk1 = "Essere 'infettato' ti cura";
            hero3perk2 = "rigeneri salute dai non-morti";
            hero3perk3 = "Il Cibo ti danneggia";
            hero4perk1 = "Converta l'armatura in salute";
            hero4perk2 = "Raddoppia gli Hp Massimi";
            hero5perk1 = "Hits 2 targets";
            hero5perk2 = "Can't die if enemy has the same hp";
            // The fifteen "it" skill captions, which end the last branch.
            h1s1desc = "<size=62><color=#FFC425FF>Colpo Pesante</color></size>" + "\n" +
                "Infligge danno a una carta";
            h1s2desc = "<size=62><color=#FFC425FF>Carica !</color></size>" + "\n" +
                 "Carica direttamente attraverso le carte";
            h1s3desc = "<size=62><color=#FFC425FF>Recupera Armatura</color></size>" + "\n" +
                "Restituisce un quantitativo casuale di Armatura";

            h2s1desc = "<size=62><color=#FFC425FF>Transformare</color></size>" + "\n" +
                "Ti trasformi in un lupo! e ottieni Hp Bonus";
            h2s2desc = "<size=62><color=#FFC425FF>Zampata</color></size>" + "\n" +
                "Infligge danno e rigenera Hp";
            h2s3desc = "<size=62><color=#FFC425FF>Ululato</color></size>" + "\n" +
                "Ottieni Hp bonus per un breve periodo di tempo";

            h3s1desc = "<size=62><color=#FFC425FF>Trasmutazione</color></size>" + "\n" +
                "Trasforma una carta in una Pecora con 1 Hp";
            h3s2desc = "<size=62><color=#FFC425FF>Teletrasporto</color></size>" + "\n" +
                "Vieni trasportato in una posizione casuale";
            h3s3desc = "<size=62><color=#FFC425FF>Meteore del Chaos</color></size>" + "\n" +
                "Schianti un meteorite su un avversario casuale";

            h4s1desc = "<size=62><color=#FFC425FF>Asce Selvagge</color></size>" + "\n" +
                "Lancia un ascia che rimbalza tra le carte vicine";
            h4s2desc = "<size=62><color=#FFC425FF>Sacrificio</color></size>" + "\n" +
                "Distruggi una carta e perdi 1Hp";
            h4s3desc = "<size=62><color=#FFC425FF>Recupero Hp</color></size>" + "\n" +
                "Recuperi una quantità casuale di Hp";

            h5s1desc = "<size=62><color=#FFC425FF>THUNDER STRIKE</color></size>" + "\n" +
                "Does more damage the less HP you have";
            h5s2desc = "<size=62><color=#FFC425FF>GODS FEAST</color></size>" + "\n" +
                "Buffs all HP and Armor cards";
            h5s3desc = "<size=62><color=#FFC425FF>FALLEN SOULS</color></size>" + "\n" +
                "Transforms the kills into HP";

        }

        // Runs after the chain for every call, including one where cur_lang matched nothing, so
        // these eight values never depend on the language. They run from 2.72 to 2.9533334 in the
        // same step of about 0.0333 (2.72 + 7 × 0.0333 ≈ 2.9533).
        art_a9_frame = 2.72f;
        art_a10_frame = 2.7533333f;
        art_a11_frame = 2.7866666f;
        art_a12_frame = 2.82f;
        art_a13_frame = 2.8533332f;
        art_a14_frame = 2.8866665f;
        art_a15_frame = 2.9199998f;
        art_a16_frame = 2.9533334f;

        // The five h_hero*Frame values are 0, 0.053333335, 0.086666666, 0.12 and 0.15333334. The
        // gap from hero 1 to hero 2 is about 0.0533, and each later gap is about 0.0333. Like the
        // block above, they are set the same way for every language.
        h_hero1Frame = 0f;
        h_hero2Frame = 0.053333335f;
        h_hero3Frame = 0.086666666f;
        h_hero4Frame = 0.12f;
        h_hero5Frame = 0.15333334f;

        // The skills frames repeat the h_hero*Frame numbers exactly, hero by hero, so
        // h2SkillsFrame equals h_hero2Frame and h5SkillsFrame equals h_hero5Frame. Editing one
        // list without the other would make the pairs differ.
        h1SkillsFrame = 0f;
        h2SkillsFrame = 0.053333335f;
        h3SkillsFrame = 0.086666666f;
        h4SkillsFrame = 0.12f;
        h5SkillsFrame = 0.15333334f;
    }

}
