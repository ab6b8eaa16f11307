/// <summary>
/// Base class for card effects. Subclasses override the virtual hooks. BeginOrRouteHelper runs
/// Begin and then BeginWithRoute, returning that method's route, which is null by default. Update
/// lowers timer by g.dt each call, starting from TIMER_DEFAULT of 0.4. Key is the runtime type
/// name. GetTooltipsForActions gathers tooltips only from actions that are neither disabled nor
/// omitted. It adds one shard cost glossary entry, using the first such action's shardcost, ahead
/// of that action's own tooltips. A null list gives an empty result.
/// </summary>
public class CardAction
{
	public int? xHint;
	public const double TIMER_DEFAULT = 0.4;
	public double timer = TIMER_DEFAULT;

	public Deck? whoDidThis;

	public string? artifactPulse;
	public Status? statusPulse;
	public bool omitFromTooltips;
	public string? dialogueSelector = null;
	public bool disabled = false;

	public Card? selectedCard = null; //Active in PCard when triggering new card select action. works for one layer of action stacking?
	public bool? canRunAfterKill = null;

	public int? shardcost = null;

	public string Key() => GetType().Name;

	public virtual List<Tooltip> GetTooltips(State s) => new();

	public virtual bool CanSkipTimerIfLastEvent() => true;

	public Route? BeginOrRouteHelper(G g, State s, Combat c)
	{
		Begin(g, s, c);
		return BeginWithRoute(g, s, c);
	}
	public virtual void Begin(G g, State s, Combat c) { }

	public virtual Route? BeginWithRoute(G g, State s, Combat c) => null;

	public virtual void Update(G g, State s, Combat c) => timer -= g.dt;

	public virtual Icon? GetIcon(State s) => null;

	public virtual string? GetUpgradeText(State s) => null;

	public virtual string? GetCardSelectText(State s) => null; //For now, handling this via derived types through c# inheritance

	public static List<Tooltip> GetTooltipsForActions(State s, List<CardAction>? actions)
	{
		var tooltips = new List<Tooltip>();
		
		bool shardcostAdded = false;
		if (actions != null)
		{
			foreach (var action in actions)
			{
				if (!action.disabled && !action.omitFromTooltips)
				{
					if(action.shardcost != null && !shardcostAdded)
					{ 					
						shardcostAdded = true;
						tooltips.Add(new TTGlossary("action.shardcost", $"<c=boldPink>{action.shardcost}</c>"));
					}
					tooltips.AddRange(action.GetTooltips(s));
				}
			}
		}

		return tooltips;
	}
}
