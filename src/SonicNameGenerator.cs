/*
 * Builds a random character name from optional prefixes, one first name, optional suffixes and a
 * closing title phrase, joined in that order. Each prefix, suffix and title word is included
 * independently with its own chance, in shuffled order, so a part can hold none, one or several
 * entries. Repeated entries in FirstNames make those names proportionally more likely.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public static class SonicNameGenerator
{
    private static readonly string[] FirstNames = { "Sonic", "Shadow", "Flo", "David", "Turtle", "Tails", "Nova", "Dream", "Sayain", "Draven", "Prentis", "Kusumita", "Mischif", "Silvamy",
    "Sugar", "Spice", "Sparks", "Edge", "Eggman", "Solar", "Voila", "Aryanna", "Nocturne", "Hisspan Vex", "Crisis", "Plum", "Juvia", "Aaron", "Jules", "Zero",
    "T H E L A S T G O D", "Lana", "Hikaru", "Alien Shadow", "Lindsey", "Sonica", "Blade", "Olivia", "Nancy", "Bill", "Sam", "Alex", "Azulra", "Deidara", "Cross", "Itchy Sonic",
    "Lilac", "Maria", "Fab", "Blueberry", "Cassandra", "Scourge", "Teressa", "Honey", "Spirit", "Stephanie", "Shadrystal", "Dark", "Knux", "Violet", "Lucia", "Saiko",
    "Don", "Doom", "Bourbon", "Fiona", "Mel", "Ashley", "Blade", "Omar", "Geo", "Elisa", "Lex", "Dust", "Razor", "Stormie", "Shino", "Cassy", "Venus",
    "Buttercup", "Vanni", "Molly", "Sonia", "Amber", "Cixot", "Personova", "Stryke", "Aden", "Marth", "Windus", "Shelly", "Classy Sonic", "Emily", "Claws",
    "Kidney Stone", "Amelia", "Sakura", "Divine", "Carly", "Dio", "Crystal", "Jules", "Espio", "Mc Callister", "Cheekix",  "Deepo",
    "Phoenix", "We-Wo", "Fumiko", "Scourge", "Andrea", "Zenshii", "Venturiantale", "Jenny", "Solar", "Cassidy", "Zaphira",
    "Elise", "Silver", "Arsenic", "Voltage", "Winter", "Sparkle", "Galaxy", "Julia", "John", "Zecroa", "Sonia", "Maia", "Bolt", "Sam", "Bonnie", "Blaize", "Kaito",
    "Prentis", "Comet", "Elphelt", "Leah", "Golden Boy", "Siena", "Lydya", "Kyo", "Isolation", "Spike", "Flame", "Shade", "Raven", "Ruby", "Cyan", "Darklight",
    "Starfire", "Dakort", "Icer", "Bloomy", "Electro", "Darkness", "Emerald", "Shiver", "Steel", "JP", "Martin", "Javiera", "Rin", "Sean", "Brett", "Aika", "Riley",
    "Skyler", "Hedgna", "Metal", "Snuffy", "Shinteku", "Soul Alan", "Terra", "Sun", "TriggerSwitch", "Pulse", "Panty", "Glitch", "Fate", "Susan", "Trish", "Sherry",
    "Blackles", "Dragon Boy", "Swift", "Greta", "Jenny", "Nicolas", "Irma", "Synth", "Tsunami", "Fleur", "Nyomi", "April", "Bubba", "Chrono", "Massi", "Aurora", "Tatiana",
    "GemBox", "Amelia", "Stacy", "Susan", "Flame", "Listisity", "Xillan", "Jock", "Draco", "Mado", "Bell", "Angeles", "Sonadow", "Breezie", "Alehandra", "Pain",
    "Lucetta", "Daylight", "Rebecca", "Blitz", "SeaShell", "Lois", "Larota", "Buck", "Sinia", "Jeff", "Romane", "Maria", "Sonja", "Meteor", "Zuni", "Blue Star", "Cookie",
    "Azar", "Shadic", "Flora Rose", "Shadrystal", "Jul", "Hope", "Nicole", "Chyrystal", "Jinx", "Amora"
};

    /// <summary>
    /// Each entry ends with a space or a hyphen, so it can be joined straight onto the next part.
    /// </summary>
    private static readonly string[] Prefixes = { "Super ", "(Gift) ", "Female ", "(Adoptable) ", "Dragon ", "Chibi ", "Soul ", "Fem-Shadow ", "Shadow ",
    "Metal ", "Preggo ", "Buff ", "Alien ", "Solar ", "Anti-", "Fem-", "Dio ", "Golden ", "Van ", "(Sexy Outfit) ", "Rougey ", "Knight " };
    private static readonly string[] Suffixes = { "Potter ", "Kai ", "Fox ", "Sugarheart ", "Kaiser "};
    private static readonly string[] Titles = { "Cyborg ", "King ", "Princess ", "Vocaloid ", "Immortal ", "Rebel ", "Supreme "
    };
    /// <summary>
    /// These are per-entry probabilities. For example, with 22 prefixes at 0.05 the chance of no
    /// prefix is 0.95^22, about 0.32; for the 7 titles at 0.09 it is about 0.52.
    /// </summary>
    public static float PrefixChance = .05f;
    public static float SuffixChance = .04f;
    public static float TitleChance = .09f;

    /// <summary>
    /// Example: prefix "Chibi ", first name "Plum ", no suffix and title "King " plus "Hedgie" give
    /// "Chibi Plum the King Hedgie".
    /// </summary>
    public static string Generate()
    {
        return GetPrefix() + GetFirstName() + GetSuffix() + GetTitle();
    }

    private static string GetFirstName()
    {
        // The trailing space separates the name from a suffix or from the "the " of the title.
        return FirstNames.Choose() + " ";
    }

    private static string GetPrefix()
    {
        return AppendRandomly(Prefixes, PrefixChance);
    }

    private static string GetSuffix()
    {
        return AppendRandomly(Suffixes, SuffixChance);
    }

    private static string GetTitle()
    {
        var title = AppendRandomly(Titles, TitleChance);

        // With no title words the phrase is just "the " plus a hedgehog type, so every name ends
        // in a title phrase.
        if (string.IsNullOrEmpty(title))
        {
            return "the " + GetHedgehogType();
        }

        // When title words are present, a type follows 95% of the time. Otherwise TrimEnd removes
        // the last word's trailing space, giving for example "the Rebel".
        if (Random.value < 0.95f)
        {
            title += GetHedgehogType();
        }

        return "the " + title.TrimEnd(' ');
    }

    private static string GetHedgehogType()
    {
        // Overall odds are Hedgehog 0.7, Hedgie 0.3 * 0.5 = 0.15 and HedgeGirl 0.15.
        if (Random.value < 0.7f)
        {
            return "Hedgehog";
        }

        if (Random.value < 0.5)
        {
            return "Hedgie";
        }

        return "HedgeGirl";
    }

    private static string AppendRandomly(string[] strings, float chance)
    {
        var appended = string.Empty;

        // Shuffling first randomises the order of several picked entries; whether each entry is
        // picked does not depend on position.
        var shuffledStrings = strings.ToShuffledList();

        foreach (var s in shuffledStrings)
        {
            // Random.value lies in [0,1], so each entry is kept with a probability of about
            // chance, and a chance of 0 keeps none.
            if (!(Random.value < chance))
            {
                continue;
            }

            appended += s;
        }

        return appended;
    }

    /// <summary>
    /// The int overload of Random.Range excludes the upper bound, so the index runs from 0 to
    /// Length - 1; an empty array would throw.
    /// </summary>
    private static string Choose(this string[] array)
    {
        return array[Random.Range(0, array.Length)];
    }

    private static IList<T> ToShuffledList<T>(this T[] array)
    {
        // ToList copies the array, so the static arrays themselves are never reordered.
        return array.ToList().Shuffle();
    }

    private static IList<T> Shuffle<T>(this IList<T> list)
    {
        // This generator is separate from UnityEngine.Random, so seeding that one does not fix
        // this order.
        System.Random r = new System.Random();

        var n = list.Count;
        // Fisher–Yates in place: each step swaps position n with a random index from 0 to n,
        // making every order equally likely. For 3 items, n takes the values 2 and then 1.
        while (n > 1)
        {
            n--;
            var k = r.Next(n + 1);

            var value = list[k];
            list[k] = list[n];
            list[n] = value;
        }

        return list;
    }
}
