/*
 * Draws one long multi-paragraph passage every frame, wrapped to 460 px, then empties the pixel
 * font cache so nothing cached in that frame carries into the next.
 */
using BitFaster.Caching.Lru;
using torberel.text;
using System.Linq;

namespace CobaltCore
{
	public class TextStressTest : Route
	{
		/// <summary>
		/// This is a verbatim string, so its line breaks and blank lines are part of the text, and
		/// each doubled quote stands for one quote mark. The passage mixes bracketed reference
		/// markers, parentheses, numbers, accented letters and long sentences. That gives the
		/// wrapper many kinds of break points and glyphs to handle across several hundred words.
		/// </summary>
		private const string copyPasta = @"The common opossum (Didelphis marsupialis), also called the southern or black-eared opossum[2] or gambá, and sometimes called a possum, is a marsupial species living from the northeast of Mexico to Bolivia (reaching the coast of the South Pacific Ocean to the central coast of Peru), including Trinidad and Tobago in the Caribbean,[2] where it is called manicou.[3] It prefers the woods, but can also live in fields and cities.

This opossum is found in tropical and subtropical forest, both primary and secondary, at altitudes up to 2200 m.[2] They use a wide range of nest sites. Most commonly they will create one in the hollow of a tree; however, they will also dig a burrow or nest in any dark location if nothing else is suitable (which often gets them in trouble with humans). Opossums enjoy denning underground, but do not spend as much time underground when it is dry season. [4] Common predators of the opossum are humans, house pets (ex: dogs and cats), and birds.[5] When they are in danger, they act dead, also called, 'playing opossum.'

The common opossum is similar in size to a house cat. The fur of the opossum is actually yellow in the under-fur, but is hidden by the longer black guard-hairs that cover it, while the tail, fingers, and face are lighter ""with the tail being without fur, somewhat similar to a giant rat tail"".[citation needed] It can measure nearly 20 inches long. It has large ears that are usually black, and its face is usually a pale peach in color, with black whiskers and eyes that reflect reddish in light. With a body length of nearly a foot, and a tail that can reach almost two feet, the common opossum is one of the larger members of its family. An adult can weigh more than three pounds.

Their activity is mainly nocturnal and terrestrial, with some arboreal exploration and nesting. Outside of mating, they are usually solitary. A male opossum's home range (distance traveled at night) can vary in size from wet to dry seasons while a female has a more stationary home range when she is breeding. [4] Males are most active between 11 pm and 3 am at night.[7] They are considered pests due to their somewhat raccoon-like behavior. Raiding trash cans, nesting in locations that are not suitable, and causing mayhem if encountered within a human living space, they are often trapped and killed. Opossums have not been observed to be territorial.[4] The common opossum is a host of the acanthocephalan intestinal parasite Gigantorhynchus lutzi.[8]";

		public override bool GetShowCockpit() => false;

		public override void Render(G g)
		{
			// Embedded newlines break lines on their own; beyond them, the 460 px limit decides
			// where the long paragraphs wrap.
			Draw.Text(copyPasta, 10, 30, maxWidth: 460);
			// Clearing after drawing means each frame starts from an empty cache rather than one
			// the previous frame filled.
			Draw.pixelFontCache.Clear();
		}

	}
}
