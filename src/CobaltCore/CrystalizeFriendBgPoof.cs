/*
 * Triggers the poof on the current dialogue background when it is a BGCrystalizedFriend; otherwise
 * does nothing.
 */
namespace CobaltCore;

public class CrystalizeFriendBgPoof : CardAction
{
    public override void Begin(G g, State s, Combat c)
    {
        (s.GetDialogue()?.bg as BGCrystalizedFriend)?.DoPoof(s);
    }
}
