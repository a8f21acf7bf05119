/// <summary>
/// Holds the game's shared signals as static fields, so code anywhere can reach them without
/// holding references to each other. Each signal is created once with a name string. The fields are
/// grouped by area: hero, beat timing, one-shot sound effects, the tuning puzzle, on-screen
/// messages and resources. The typed signals carry data with each emit, such as a Hero, a position
/// and sound name, a station index, a colored text or an integer.
/// </summary>
public class Events
{
    //-- hero
    public static SignalSimple OnHeroVanish = new SignalSimple("OnHeroVanish");
    public static SignalSimple OnHeroDeath = new SignalSimple("OnHeroDeath");
    /// <summary>
    /// The name string passed here reads OnHeroSendRef, which differs from the field name.
    /// </summary>
    public static Signal<Hero> OnHeroSentRef = new Signal<Hero>("OnHeroSendRef");


    //-- game flow
    public static SignalSimple OnGameBeat = new SignalSimple("OnGameBeat");

    public static SignalSimple OnHeroRightBeat = new SignalSimple("OnHeroRightBeat");
    public static SignalSimple OnHeroExcellentBeat = new SignalSimple("OnHeroExcellentBeat");
    public static SignalSimple OnHeroGoodBeat = new SignalSimple("OnHeroGoodBeat");
    public static SignalSimple OnHeroBadBeat = new SignalSimple("OnHeroBadBeat");
    public static SignalSimple OnHeroSilentBeat = new SignalSimple("OnHeroSilentBeat");
    public static SignalSimple OnHeroNoise = new SignalSimple("OnHeroNoise");



    //-- things
    public static SignalInstantSfx OnInstantSfx = new SignalInstantSfx("OnInstantSfx");


    //-- note tuning puzzle
    public static SignalTunerMove OnTunerMove = new SignalTunerMove("OnTunerMove");
    public static SignalSimple OnTunerReady = new SignalSimple("OnTunerReady");

    //-- game UI stuff
    public static SignalColoredMessage OnScreenMessage = new SignalColoredMessage("OnScreenMessage");

    //-- resources
    public static Signal<int> OnEnergyIncreased = new Signal<int>("OnEnergyIncreased");



}
