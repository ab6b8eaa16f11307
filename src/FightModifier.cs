using System.Collections.Generic;

/// <summary>
/// Modifier that applies to a certain combat encounter.
/// </summary>
public class FightModifier
{
    /// <summary>
    /// The title of this modifier
    /// </summary>
    public virtual string Name() => "Modifier";
    /// <summary>
    /// The unique string key of this <see cref="FightModifier"/>
    /// </summary>
    public string Key() => GetType().Name;
    /// <summary>
    /// The icon associated with this modifier.
    /// </summary>
    public virtual Spr Icon() => Spr.icons_solar_flare; 
    /// <summary>
    /// Called when combat starts before the first turn is placed. These actions have a 0 delay between starting and progressing to the first turn.
    /// </summary>
    public virtual List<CardAction> GetCombatStartActions(State s, Combat c) => new List<CardAction>();
    /// <summary>
    /// Called by the game to queue <see cref="CardAction"/> during the Player turn. You can be confident that any action you queue in here is processed by the time the enemy actually does their turn.
    /// </summary>
    public virtual List<CardAction> GetEnvironmentTurnActions(State s, Combat c) => new List<CardAction>();
    /// <summary>
    /// Changes to the <see cref="Combat.otherShip"/> background based on your active <see cref="FightModifier"/>s.
    /// </summary>
    public virtual BG BGOverride() => new BGVanilla() { showPlanets = true };
    /// <summary>
    /// Allows the environment to add tooltips near the enemy to explain what's actively happening in the environment.
    /// </summary>
    public virtual List<Tooltip> GetTooltips(State s, Combat c) => new List<Tooltip>();
    /// <summary>
    /// Gets the name of the FightModifier.
    /// <br/>
    /// Uses the related key translation "env.{key}.name"
    /// </summary>
    public string GetNameLoc() => Loc.GetLocString("env.{0}.name".FF(Key()));
}
