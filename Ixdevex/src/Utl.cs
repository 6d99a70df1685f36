/*
 * Gathers static helpers used across the program: word casing and splitting, a caret-placeholder
 * formatter, a simplified pattern matcher built on Regex, English plurals and ordinal words,
 * conversion between multi-value texts and ordinals, numbered file copies, name checks, embedded
 * resource reading, exception text and server address and folder construction. Most methods depend
 * only on their arguments. PluralOf is the exception: on its first call it builds a shared lookup
 * table from the irregular plural list and reuses it afterwards. The case helpers build on Split
 * and Proper, and MatchPattern and MatchPosition share one private translation of the simplified
 * pattern into a regex.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Collections.Generic;

namespace Ixdevex
{
	public static class Utl
	{
		internal const int IndentWidth = 3;
		/// <summary>
		/// Each line pairs a singular with its plural, separated by one '|'. PluralOf splits this
		/// text on whitespace, so an entry must not contain spaces. Lookups use the lower-cased
		/// word, so singulars here must be lower case. A singular listed twice would make
		/// Hashtable.Add throw when the table is first built.
		/// </summary>
		private const string irregularPlurals =
@"addendum|addenda
afterlife|afterlives
alga|algae
alumna|alumnae
alumnus|alumni
amoeba|amoebae
analysis|analyses
antenna|antennae
apex|apices
appendix|appendices
automaton|automata
axis|axes
bacillus|bacilli
bacterium|bacteria
basis|bases
beau|beaux
cactus|cacti
calf|calves
cervix|cervices
cherub|cherubim
child|children
clepsydra|clepsydrae
clitoris|clitores
cochlea|cochleae
cod|cod
corps|corps
corpus|corpora
crisis|crises
criterion|criteria
curriculum|curricula
datum|data
deer|deer
desideratum|desiderata
diagnosis|diagnoses
dormouse|dormice
echo|echoes
elf|elves
elk|elk
ellipsis|ellipses
embargo|embargoes
emphasis|emphases
erratum|errata
fireman|firemen
fish|fish
focus|foci
foot|feet
formula|formulae
fungus|fungi
genus|genera
goose|geese
grouse|grouse
hake|hake
half|halves
half-life|half-lives
hero|heroes
hoof|hooves
housewife|housewives
hypothesis|hypotheses
index|indices
jackknife|jackknives
knife|knives
larva|larvae
leaf|leaves
libretto|libretti
life|lives
loaf|loaves
loch|lochs
louse|lice
magus|magi
man|men
matrix|matrices
medium|media
memorandum|memoranda
metamorphosis|metamorphoses
midwife|midwives
millennium|millennia
moose|moose
mouse|mice
mosquito|mosquitoes
nebula|nebulae
neurosis|neuroses
nucleus|nuclei
oasis|oases
octopus|octopi
offspring|offspring
ovum|ova
ox|oxen
paralysis|paralyses
parenthesis|parentheses
passerby|passersby
penknife|penknives
perch|perch
phenomenon|phenomena
pocketknife|pocketknives
potato|potatoes
pupa|pupae
radius|radii
reindeer|reindeer
retina|retinae
salmon|salmon
scarf|scarves
schema|schemata
scissors|scissors
self|selves
seraph|seraphim
series|series
sheaf|sheaves
sheep|sheep
shelf|shelves
species|species
spectrum|spectra
stimulus|stimuli
stratum|strata
symposium|symposia
synopsis|synopses
synthesis|syntheses
tableau|tableaux
tempo|tempi
terminus|termini
thesaurus|thesauri
thesis|theses
thief|thieves
tomato|tomatoes
tooth|teeth
torpedo|torpedoes
trout|trout
vertebra|vertebrae
veto|vetoes
virtuoso|virtuosi
vita|vitae
vortex|vortices
vulva|vulvae
wife|wives
wolf|wolves
woman|women
yen|yen";
		internal static readonly string Indent = new string(' ', IndentWidth);
		/// <summary>
		/// The platform newline followed by IndentWidth spaces, for starting an indented line.
		/// </summary>
		internal static readonly string NewlineIndent = System.Environment.NewLine + Indent;
		/// <summary>
		/// Ignores case, lets ^ and $ match at line breaks, captures only named groups and lets '.'
		/// match newlines as well.
		/// </summary>
		internal static readonly RegexOptions defaultRegexOptions =
			RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.ExplicitCapture | RegexOptions.Singleline;
		/// <summary>
		/// Stays null until the first PluralOf call fills it from irregularPlurals; later calls
		/// reuse it.
		/// </summary>
		private static Hashtable pluralTable = null;
		/// <summary>
		/// Entry 0 is empty so that index n holds the ordinal word for n, from 1 to 19. The ordinal
		/// methods also use entries 1 to 9 as the unit part of compound ordinals.
		/// </summary>
		private static string[] first20 = {
												  string.Empty, "first", "second", "third", "fourth", "fifth",
												  "sixth", "seventh", "eighth", "ninth", "tenth", "eleventh", "twelfth",
												  "thirteenth", "fourteenth", "fifteenth", "sixteenth", "seventeenth",
												  "eighteenth", "nineteenth"
											  };
		/// <summary>
		/// Entry i is the stem for the tens value (i + 2) * 10. Adding "ieth" gives the round
		/// ordinal ("twent" becomes "twentieth"), and adding "y-" and a unit gives a compound
		/// ("fort" becomes "forty-second").
		/// </summary>
		private static string[] multiples = {
												"twent", "thirt", "fort", "fift", "sixt", "sevent", "eight", "ninet"
											};

		public static string Proper(string word)
		{
			// Returned unchanged because indexing the first character of an empty string would
			// throw; only the first character is changed.
			if (word == string.Empty) return word;
			char[] letters = word.ToCharArray();
			letters[0] = char.ToUpper(letters[0]);
			return new string(letters);
		}

		public static string UnProper(string word)
		{
			// Same guard as Proper; only the first character is lowered.
			if (word == string.Empty) return word;
			char[] letters = word.ToCharArray();
			letters[0] = char.ToLower(letters[0]);
			return new string(letters);
		}

		public static string PascalCase(string words)
		{
			// The whole text is lowered first, then each whitespace-separated word is capitalised
			// and the words are joined with nothing between them, so "hello WORLD" becomes
			// "HelloWorld".
			return string.Join("", Split(words.ToLower(), null, true));
		}

		public static string CamelCase(string words)
		{
			// "hello WORLD" becomes "helloWorld".
			return UnProper(PascalCase(words));
		}

		public static string TitleCase(string words)
		{
			// Unlike PascalCase this keeps the casing after each first letter, so "hello wORLD"
			// becomes "Hello WORLD".
			return string.Join(" ", Split(words, null, true));
		}

		/// <summary> Returns: an array of words. Removes empty entries. </summary>
		/// <param name="separators">
		///		Null or empty string = default (spaces are also separators).
		///	</param>
		public static string[] Split(string toSplit, string separators, bool properise)
		{
			bool noSeps = string.IsNullOrEmpty(separators);
			// A null separator array makes String.Split break on whitespace characters.
			char[] seps = noSeps ? null : separators.ToCharArray();
			string[] strings = toSplit.Split(seps, StringSplitOptions.RemoveEmptyEntries);
			// Words are trimmed only when they are capitalised or when explicit separators were
			// given, since splitting on whitespace leaves nothing to trim. For example Split(" a ,
			// b ", ",", false) gives "a" and "b".
			if (properise)
				for (int i = 0; i < strings.Length; i++)
					strings[i] = Proper(strings[i].Trim());
		    else if (!noSeps)
				for (int i = 0; i < strings.Length; i++)
					strings[i] = strings[i].Trim();
			return strings;
		}

		/// <summary> Removes empty strings and separators </summary>
		public static string Join(string separator, params string[] strings)
		{
			// A null or empty item is skipped, and a separator is written only once the builder
			// already holds text, so Join(", ", "a", "", "b") gives "a, b" with no leading or
			// doubled separator.
			StringBuilder sb = new StringBuilder();
			int n = strings.Length;
			if (separator == null) separator = "";
			for (int i = 0; i < n; i++)
			{
				string s = strings[i];
				if (!string.IsNullOrEmpty(s))
				{
					if (sb.Length > 0)
						sb.Append(separator);
					sb.Append(s);
				}
			}
			return sb.ToString();
		}

		/// <summary> Shortens or (negatively) lengthens a string </summary>
		public static string Crop(string toCrop, int cropBy)
		{
			// A negative value removes characters from the end and a positive one removes them
			// from the start: Crop("abcdef", -2) gives "abcd" and Crop("abcdef", 2) gives "cdef".
			// A magnitude larger than the length makes Substring throw.
			if (cropBy < 0)
				return toCrop.Substring(0, toCrop.Length + cropBy);
			else
				return toCrop.Substring(cropBy, toCrop.Length - cropBy);
		}
		/// <summary>
		/// Reads a text resource that is embedded (eg: KeywordData.txt and Grammar.Interfunction.txt)
		/// </summary>
		/// <param name="assembly">the assembly containing the embedded resource file</param>
		/// <param name="fileName">the base file name (without any assembly prefix)</param>
		/// <returns>the text of the entire file</returns>
		public static string ReadEmbeddedTextResource(Assembly assembly, string fileName)
		{
			StreamReader tr = null;
			string text;
			Stream stream = null;

			// The reader and the stream are closed in finally even when reading throws. A missing
			// resource throws in GetResourceStream before any reader exists.
			try
			{
				stream = GetResourceStream(assembly, fileName);
				tr = new StreamReader(stream);
				text = tr.ReadToEnd();
			}
			finally
			{
				if (tr != null) tr.Close();
				if (stream != null) stream.Close();
			}
			return text;
		}

		/// <summary>
		/// Gets the contents of an embedded file (eg: KeywordData.txt and Grammar.Interfunction.txt)
		/// </summary>
		/// <param name="assembly">the assembly containing the embedded file</param>
		/// <param name="fileName">the base file name (without any assembly prefix)</param>
		public static Stream GetResourceStream(Assembly assembly, string fileName)
		{
			// The resource is looked up under the assembly's simple name, a dot and the given file
			// name.
			string fullFileName = assembly.GetName().Name + "." + fileName;
			Stream stream = assembly.GetManifestResourceStream(fullFileName);
			// GetManifestResourceStream returns null for an unknown name, and that case is raised
			// here as an ArgumentException naming fileName.
			if (stream == null)
				throw new ArgumentException("Embedded resource not found.", "fileName");
			return stream;
		}

		/// <summary>
		/// Attempts to match a string against a simplified regex pattern.
		/// A return value of null indicates that no match was made.
		/// Pattern characters: ">|"=>"(?:\s*)\z",  Literal spaces=>"(?:\s+)",  ".."=>"(?:.*)",  "^^"=>"(?<xx>.+)"
		/// Example 1: MatchPattern(" e = mc squared ", "..=^^ squared") returns "mc".
		/// </summary>
		public static string MatchPattern(string input, string pattern)
		{
			Group group = GetMatchedGroup(input, pattern);
			return (group == null) ? null : group.Value;
		}

		/// <summary>
		/// Same as MatchPattern, except it returns the offset of match or -1 if no match
		/// </summary>
		public static int MatchPosition(string input, string pattern)
		{
			Group group = GetMatchedGroup(input, pattern);
			return (group == null) ? -1 : group.Index;
		}

		private static Group GetMatchedGroup(string input, string pattern)
		{
			// "^^" becomes the lazy named group xx, ".." a lazy any-text run, each space one or
			// more whitespace characters and ">|" trailing whitespace up to the end of the input.
			// Any other regex metacharacters keep their regex meaning. No start anchor is added,
			// so the match may begin anywhere in the input.
			pattern = 
				pattern.Replace("^^", "(?<xx>.+?)").
				Replace("..", "(?:.*?)").
				Replace(" ", @"(?:\s+)").
				Replace(">|", @"(?:\s*)\z");
			// Only IgnoreCase is used, not defaultRegexOptions, so '.' does not match a newline
			// and ".." cannot run across lines.
			Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
			Match match = regex.Match(input);
			if (match.Success)
				return match.Groups["xx"];
			else
				return null;
		}

		/// <summary>
		/// Joins with spaces every run of words that starts at startPos, from one word up to the
		/// end of the array, and passes each run to nameFinder. It keeps the longest run that
		/// resolves and goes on after misses. On success startPos moves past that run's last word;
		/// otherwise it stays put and null is returned. For example, with the words "big red box"
		/// from 0 and a finder that knows "big" and "big red", the result is "big red" and startPos
		/// becomes 2.
		/// </summary>
		public static Persistent FindByName(string[] nameWords, ref int startPos, NameFinder nameFinder)
		{
			Persistent found = null;
			int foundPos = startPos;
			int wordCount = nameWords.Length;
			for (int endPos = startPos + 1; endPos <= wordCount; endPos++)
			{
				int len = endPos - startPos;
				string testName = string.Join(" ", nameWords, startPos, len);
				Persistent test = nameFinder(testName);
				if (test != null)
				{
					found = test;
					foundPos = endPos;
				}
			}
			startPos = foundPos;
			return found;
		}

		/// <summary>
		/// Replaces "^n^" or "^nn^" with parameters[n].ToString(). Text that does not form an
		/// in-range index is copied literally. For example, with two parameters, "^1^ and ^x^"
		/// gives the second parameter followed by " and ^x^", because 'x' minus '0' is 72 and is
		/// out of range.
		/// </summary>
		public static string Format(string input, params object[] parameters)
		{
			int pCount = parameters.Length;
			int length = input.Length;
			int len2 = length - 2;
			int len3 = length - 3;
			// Starts with room for half again the input length, and the builder grows if more is
			// needed.
			StringBuilder text = new StringBuilder(length * 3 / 2);
			for (int i = 0; i < length; i++)
			{
				char c = input[i];
				bool done = false;
				if (c == '^')
				{
					int pIndex = -1;
					int cLength = 2;
					// The one-digit form is tried first; the bounds checks keep i + 2 or i + 3
					// inside the input.
					if (i < len2 && input[i + 2] == '^')
						pIndex = input[i + 1] - '0';
					else if (i < len3 && input[i + 3] == '^')
					{
						pIndex = (input[i + 1] - '0') * 10 + (input[i + 2] - '0');
						cLength = 3;
					}
					if (pIndex >= 0 && pIndex < pCount)
					{
						text.Append(parameters[pIndex].ToString());
						// This moves i onto the closing caret, and the loop increment then steps
						// past it.
						i += cLength;
						done = true;
					}
				}
				if (!done)
					text.Append(c);
			}
			return text.ToString();
		}
		
		/// <summary> Returns a plural of the specifed noun or noun phrase
		/// </summary>
		public static string PluralOf(string nounPhrase)
		{
			//first treat (do lookups of) irregular plurals
			if (pluralTable == null)
			{
				// Splitting on whitespace turns each line into one "singular|plural" item,
				// whatever the newline style; an item without '|' is skipped.
				string[] PlurFrom =
					irregularPlurals.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				pluralTable = new Hashtable(PlurFrom.Length);
				foreach (string pair in PlurFrom)
				{
					int p = pair.IndexOf('|');
					if (p >= 0)
						pluralTable.Add(pair.Substring(0, p), pair.Substring(p + 1));
				}
			}

			//now handle regular plurals (see http://en.wikipedia.org/wiki/List_of_plurals_in_English)
			char[] wordDelims = new char[] { ' ', '\t', '\r', '\n', '\f', '\v' };  //or space class
			// The leading text keeps the final delimiter so that rejoining restores the phrase:
			// "big Mouse" splits into "big " and "Mouse".
			int wordStart = nounPhrase.LastIndexOfAny(wordDelims);
			string lastWord, leadingText;
			if (wordStart < 0)
			{
				lastWord = nounPhrase;
				leadingText = string.Empty;
			}
			else
			{
				lastWord = nounPhrase.Substring(wordStart + 1);
				leadingText = nounPhrase.Substring(0, wordStart + 1);
			}

			// The lookup is made in lower case and then the caller's first letter is put back, so
			// "Mouse" finds "mice" and returns "Mice".
			string lastWordPlr = (string)pluralTable[lastWord.ToLower()];
			if (lastWordPlr != null)
				lastWordPlr = lastWord[0] + lastWordPlr.Substring(1);  //preserve capitalization
			else  //word not found in irregular plurals list, so apply general rules
			{
				// The phrase must end in a non-empty word, because this reads its last character.
				switch (lastWord[lastWord.Length - 1])
				{
					// For example "bus" becomes "buses" and "box" becomes "boxes".
					case 's': case 'x': case 'z':
						lastWordPlr = lastWord + "es";
						break;
					case 'h':
						// For example "church" becomes "churches" but "bath" becomes "baths".
						if (lastWord.EndsWith("ch") || lastWord.EndsWith("sh"))
							lastWordPlr = lastWord + "es";
						else
							lastWordPlr = lastWord + "s";
						break;
					case 'y':
						// This checks the letter before the 'y': "day" becomes "days" and "city"
						// becomes "cities".
						if ("aeiou".IndexOf(lastWord[lastWord.Length - 2]) >= 0)
							lastWordPlr = lastWord + "s";
						else
							lastWordPlr = lastWord.Substring(0, lastWord.Length - 1) + "ies";
						break;
					default:
						lastWordPlr = lastWord + "s";
						break;
				}
			}
			return leadingText + lastWordPlr;
		}

		/// <summary> Round to the specified base (eg: 7 to the nearest 5= 5) </summary>
		/// <param name="multiple"> Eg: 5 </param>
		public static int RoundToMultipleOf(int val, int multiple)
		{
			// For non-negative values, a remainder of half the multiple or more rounds up: 7 to 5
			// has remainder 2, 4 is less than 5, so the result is 5; 8 has remainder 3, 6 is at
			// least 5, so the result is 10. A multiple of zero makes the division throw.
			int remainder = val % multiple;
			int result = val - remainder;
			if (remainder * 2 >= multiple)
				result += multiple;
			return result;
		}

		/// <summary>
		/// Evaluates an enum value for each of its flags and returns a delimited
		/// string in the form "AttributeType.SetTo, AttributeType.Toggle, ...".
		/// If fullyQualified is false then the namespace is excluded from the type name.
		/// </summary>
		public static string EnumFlagsExpression(Enum enumValue, string separator, bool fullyQualified)
		{
			// The enum's underlying type must be int for the unboxing cast in the loop to succeed.
			int ord = Convert.ToInt32(enumValue);
			Type type = enumValue.GetType();
			string typeName = type.ToString();
			// Type.ToString gives the namespace-qualified name, so "Ns.AttributeType" is cut to
			// "AttributeType".
			int lastDot = typeName.LastIndexOf(".");
			if (lastDot >= 0 && !fullyQualified)
				typeName = typeName.Substring(lastDot + 1);
			Array values = Enum.GetValues(type);
			string text = "";
			foreach (object v in values)
			{
				int val = (int)v;
				// Each defined value that shares a bit with the input is listed, and a zero value
				// never is. For example, input 3 with SetTo = 1 and Toggle = 2 gives
				// "AttributeType.SetTo, AttributeType.Toggle" when the separator is ", ".
				if ((val & ord) != 0)
				{
					string delim = (text.Length == 0) ? "" : separator;
					text = string.Format("{0}{1}{2}.{3}", text, delim, typeName, Enum.GetName(type, v));
				}
			}
			return text;
		}

		/// <summary> Takes one delimited word or phrase and returns its equivalent ordinal </summary>
		public static int ParseMultiValue(string input, ISourcePair[] sourcePairs, bool combinable)
		{
			int result = 0;
			// Combinable text may hold several items separated by ',' or '|', and their ordinals
			// are ORed together. An item that matches nothing adds 0.
			if (combinable)
			{
				string[] items = input.Split(new char[]{',', '|'});
				foreach (string item in items)
					result |= ParseItem(item, sourcePairs);
			}
			else
				result = ParseItem(input, sourcePairs);
			return result;
		}

		private static int ParseItem(string item, ISourcePair[] sourcePairs)
		{
			string srcTxt = item.Trim().ToLower();
			// The comparison is case-insensitive after trimming. The loop starts at index 1, so
			// entry 0 is never matched, and text that matches nothing returns 0.
			for (int i = 1; i < sourcePairs.Length; i++)
			{
				if (sourcePairs[i].text.ToLower() == srcTxt)
					return sourcePairs[i].intOrdinal;
			}
			return 0;
		}

		public static string MultiValueText(IMultiValue value)
		{
			if (value.IsCombinable)
			{
				StringBuilder text = new StringBuilder();
				int num = value.Ordinal;
				// Lists the text of each pair whose ordinal shares a bit with the value; a pair
				// whose ordinal is 0 is never listed.
				foreach (ISourcePair sourcePair in value.SourcePairs)
				{
					if ((sourcePair.intOrdinal & num) > 0)
					{
						if (text.Length > 0)
							text.Append(", ");
						text.Append(sourcePair.text);
					}
				}
				return text.ToString();
			}
			else
				return value.SourcePairs[value.Ordinal].text;
		}

		public static int ParseTextOrdinal(string ordinal)
		{
			//	try 1st..20th
			int i;
			// This is an exact, case-sensitive match. An empty string matches entry 0 and returns
			// 0.
			for (i = 0; i < 20; i++)
				if (ordinal == first20[i])
					return i;
			// A tens stem is followed by either "ieth" or 'y', an optional hyphen and a unit word:
			// "twentieth" gives 20, and "forty-second" gives 40 plus "second" = 42. "fortysecond"
			// is also accepted. If nothing matches, the result is 0.
			for (i = 0; i < 8; i++)
				if (ordinal.StartsWith(multiples[i]))
				{
					string suffix = ordinal.Substring(multiples[i].Length);
					int tenMultiple = (i + 2) * 10;
					if (suffix == "ieth")
						return tenMultiple;
					if (suffix.Length < 2 || suffix[0] != 'y')
						return 0;
					int step = (suffix[1] == '-') ? 2 : 1;
					suffix = suffix.Substring(step);
					for (int j = 0; j < 10; j++)
						if (suffix == first20[j])
							return tenMultiple + j;
				}
			return 0;
		}

		public static string FormatTextOrdinal(int ordinal) 
		{
			// 1 to 19 come straight from the table. 42 gives stem index 2, "fort", plus
			// "y-second"; 30 gives "thirtieth". Zero, negative numbers and 100 or more return
			// null.
			if (ordinal > 0 && ordinal < 20)
				return first20[ordinal];
			else if (ordinal >= 20 && ordinal <= 99)
			{
				int i = ordinal % 10;
				string s = multiples[ordinal / 10 - 2];
				if (i == 0)
					return s + "ieth";
				else
					return s + "y-" + first20[i];
			}
			else
				return null;
		}

		/// <summary>
		/// Copies the file into a "versions" folder beside it as base name, number and extension,
		/// using one more than the highest existing number. For example, with report1 and report2
		/// present, report.txt is compared with report2 and copied as report3 if they differ.
		/// </summary>
		public static void SaveVersion(string sourceFile)
		{
			if (!File.Exists(sourceFile)) return;
			string versionDir = Path.GetDirectoryName(sourceFile) + Path.DirectorySeparatorChar;
			string baseName = Path.GetFileNameWithoutExtension(sourceFile);
			string ext = Path.GetExtension(sourceFile);
			string targetDir = versionDir + @"versions\";
			if (!Directory.Exists(targetDir))
				Directory.CreateDirectory(targetDir);
			string[] files = Directory.GetFiles(targetDir, baseName + "*" + ext);
			int num = 0;
			foreach (string file in files)
			{
				// Whatever follows the base name must be all digits to count, so a copy named like
				// "report-old" is ignored.
				string fileNum = Path.GetFileNameWithoutExtension(file).Substring(baseName.Length);
				bool ok = true;
				for (int i = 0; i < fileNum.Length; i++)
					if (fileNum[i] < '0' || fileNum[i] > '9')
						ok = false;
				if (ok)
					num = Math.Max(num, int.Parse(fileNum));
			}
			string oldFile = targetDir + baseName + num + ext;
			string newFile = targetDir + baseName + (++num) + ext;
			// If num is 1 there was no numbered copy, so nothing is read for comparison. Otherwise
			// a new copy is made only when the text has changed since the latest one.
			if (num == 1 || File.ReadAllText(oldFile) != File.ReadAllText(sourceFile))
				File.Copy (sourceFile, newFile);
		}

		public static string ExceptionText(Exception ex)
		{
			return ExceptionText(ex, false);
		}

		public static string ExceptionText(Exception ex, bool detailed)
		{
			List<Exception> exceptions = new List<Exception>();
			StringBuilder s = new StringBuilder();
			// Walks the InnerException chain from outer to inner. The Contains check stops the
			// walk if an exception would repeat.
			while (ex != null && !exceptions.Contains(ex))
			{
				exceptions.Add(ex);
				ex = ex.InnerException;
			}
			foreach (Exception e in exceptions)
			{
				if (e is TargetInvocationException)
					continue;  //uninformative top-level exception added when the script aborts for any reason
				// Detailed output adds the type name, a database result type or error location for
				// those two exception types, and the stack trace.
				if (detailed)
					s.AppendFormat("  Exception type: {0}\n", e.GetType().FullName);
				
				s.AppendLine("    " + e.Message);
				if (detailed)
				{
					if (e is IxdevexDatabaseException)
					{
						s.AppendFormat("    Database result type: {0}\n", ((IxdevexDatabaseException)e).DatabaseResultType);
					}
					else if (e is IxdevexNetException)
					{
						s.AppendFormat("    Error location: {0}\n", ((IxdevexNetException)e).ErrorLocation);
					}
					s.AppendLine(e.StackTrace);
				}
			}
			return s.ToString();
		}
		
		public static void OutputStackTrace(string header)
		{
			Console.WriteLine(header);
			// Passing true asks for file and line information; frames without it report zeros. The
			// first frame is this method itself.
			StackTrace st = new StackTrace(true);
			for (int i = 0; i < st.FrameCount; i++) 
			{
				StackFrame sf = st.GetFrame(i) ;
				Console.WriteLine("{0}   at {1},{2}",
					sf.GetMethod(), sf.GetFileLineNumber(), sf.GetFileColumnNumber()) ;
			}
		}

		public static bool Get2IntParameters(TargetLanguage lang, string methodCall, out int i1, out int i2)
		{
			string s1, s2;
			// The language's snippet must supply a regex with groups named p1 and p2. A parse
			// failure is caught, and the method then returns false with both values set to 0.
			if (Get2Parameters(lang, methodCall, out s1, out s2))
			{
				try
				{
					i1 = int.Parse(s1);
					i2 = int.Parse(s2);
					return true;
				}
				catch {}
			}
			i1 = i2 = 0;
			return false;
		}

		private static bool Get2Parameters(TargetLanguage lang, string methodCall, out string s1, out string s2)
		{
			// A new Regex is built from the snippet on each call, with default, case-sensitive
			// options.
			string pattern = lang.Snippet("Pattern2Parameters");
			Regex regex = new Regex(pattern);
			Match match = regex.Match(methodCall);
			if (match.Success)
			{
				s1 = match.Groups["p1"].Value;
				s2 = match.Groups["p2"].Value;
				return true;
			}
			else
			{
				s1 = s2 = string.Empty;
				return false;
			}
		}

		public static bool ParseFloatLiteral(string literal, out float value)
		{
			// Strips surrounding whitespace and a trailing float suffix, so " 1.5f " parses as
			// 1.5. Parsing uses the current culture, and a failure gives 0 and false.
			literal = literal.Trim().TrimEnd(new char[]{'f', 'F'});
			try
			{
				value = float.Parse(literal);
				return true;
			}
			catch {}
			value = 0;
			return false;
		}

		public static bool IsValidIdentifier(string name, bool allowPeriod)
		{
			// Letters of any kind may appear anywhere. Marks, digits, format characters and
			// connector punctuation such as '_' may not come first, so "_a" and "1a" fail while
			// "a_1" passes. Anything else fails, except '.' after the first character when
			// allowPeriod is set. An empty name returns true.
			for (int i = 0; i < name.Length; i++)
			{
				System.Globalization.UnicodeCategory cat = char.GetUnicodeCategory(name, i);
				switch (cat)
				{
					case System.Globalization.UnicodeCategory.UppercaseLetter:
					case System.Globalization.UnicodeCategory.LowercaseLetter:
					case System.Globalization.UnicodeCategory.TitlecaseLetter:
					case System.Globalization.UnicodeCategory.ModifierLetter:
					case System.Globalization.UnicodeCategory.OtherLetter:
					case System.Globalization.UnicodeCategory.LetterNumber:
						break;
					case System.Globalization.UnicodeCategory.NonSpacingMark:
					case System.Globalization.UnicodeCategory.SpacingCombiningMark:
					case System.Globalization.UnicodeCategory.DecimalDigitNumber:
					case System.Globalization.UnicodeCategory.Format:
					case System.Globalization.UnicodeCategory.ConnectorPunctuation:
						if (i == 0)
							return false;
						break;
					default:
						if (!(allowPeriod && i > 0 && name[i] == '.'))
							return false;
						break;
				}
			}
			return true;
		}

		public static bool IsValidFileName(string name)
		{
			// Each character is checked against the platform's invalid file name characters; an
			// empty name passes.
			char[] invalidChars = Path.GetInvalidFileNameChars();
			for (int i = 0; i < name.Length; i++)
			{
				for (int j = 0; j < invalidChars.Length; j++)
					if (name[i] == invalidChars[j])
						return false;
			}
			return true;
		}

		public static bool IsValidFolderPath(string path)
		{
			// The platform's invalid path characters are a shorter list than the file name one, so
			// separators and similar characters pass here.
			char[] invalidChars = Path.GetInvalidPathChars();
			for (int i = 0; i < path.Length; i++)
			{
				for (int j = 0; j < invalidChars.Length; j++)
					if (path[i] == invalidChars[j])
						return false;
			}
			return true;
		}

		public static string GetDataFolder(params string[] folderNames)
		{
			// Each name becomes a further subfolder under the user's application data folder, and
			// CreateDirectory also creates any missing folders in between.
			string folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			foreach (string subFolderName in folderNames)
				folderPath += Path.DirectorySeparatorChar + subFolderName;
			if (!Directory.Exists(folderPath))
				Directory.CreateDirectory(folderPath);
			return folderPath;
		}

		/// <returns>returns null on any error </returns>
		public static byte[] FileToByteArray(string filePath)
		{
			FileStream stream = null;
			byte[] bytes = null;
			try
			{
				// The whole file is read with one Read into a buffer of its length. Any exception
				// gives null, and finally still closes the stream after that return.
				stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
				bytes = new byte[stream.Length];
				stream.Read(bytes, 0, bytes.Length);
			}
			catch
			{
				return null;
			}
			finally
			{
				if (stream != null)
					stream.Close();
			}
			return bytes;
		}

		/// <summary>
		/// Searches the current AppDomain for any assembly that matches the assembly name given in string form.
		/// Returns null if no assemblies match.
		/// </summary>
		public static Assembly FindLoadedAssembly(string assemblyName)
		{
			AppDomain currDomain = AppDomain.CurrentDomain;
			// The string is parsed as an assembly display name, which throws if it is malformed;
			// the first loaded assembly whose name matches is returned.
			AssemblyName name = new AssemblyName(assemblyName);
			Assembly[] assemblies = currDomain.GetAssemblies();
			foreach (Assembly assembly in assemblies)
			{
				if (AssemblyName.ReferenceMatchesDefinition(name, assembly.GetName()))
					return assembly;
			}
			return null;
		}

		public static string ServerUri(string hostName, string environmentName, string packagename)
		{
			// An empty host becomes '+', which in HTTP listener prefixes stands for all host
			// names; the port is fixed.
			return string.Format("http://{0}:8080/Ixdevex/{1}/{2}/",
				(string.IsNullOrEmpty(hostName) ? "+" : hostName),
				environmentName, packagename);
		}
		
		public static string ServerUri(string hostName, Environment environment, Package package)
		{
			// Each environment gets a block of 128 ports above 50000, offset by the package
			// number. For example, environment 2 and package 3 give 50000 + 256 + 3 = 50259. A
			// null package or the domain's own package uses 50000.
			int port = (package == null || package == The.Domain.IxdevexPackage) ? 50000 :
				(int)(50000 + environment.ObjectNumber * 128 + package.ObjectNumber);
			return string.Format("http://{0}:{1}/Ixdevex/",
				(string.IsNullOrEmpty(hostName) ? "+" : hostName), port);
		}
		
		public static string IxdevexFileVersion(string fileName, string version)
		{
			char sep = Path.DirectorySeparatorChar;
			string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			// A folder whose name starts with 'v' is treated as a release layout, and the version
			// folder is taken as its sibling. Otherwise the path goes up four levels and then down
			// to the version's IxdevexVs bin Debug folder.
			bool releaseFolder = Path.GetFileName(folder).ToLower().StartsWith("v");
			if (releaseFolder)
				folder = Path.GetDirectoryName(folder) + sep + version;
			else
			{
				for (int i = 0; i < 4; i++)
					folder = Path.GetDirectoryName(folder);
				folder = string.Format(@"{0}{1}{2}{1}IxdevexVs{1}bin{1}Debug", folder, sep, version);
			}
			return folder + sep + fileName;
		}
	}
}
