using NAS2D;

/// <summary>The start: the module's start-up as a C++/CLI module constructor runs it, then the game on the planet screen.</summary>
internal unsafe partial class Module1
{
    internal static int Main()
    {
        LanguageSupport languageSupport;
        LanguageSupportConstruct(&languageSupport);
        LanguageSupportInitialize(&languageSupport);
        LanguageSupportDestruct(&languageSupport);

        Game* game = GameCreate((Game*)@new(64u), StringCreate("Colony"), StringCreate("colony"), StringCreate("colony"), StringCreate("config.xml"));
        foreach (string name in new[] { "planets.dat", "ui.dat", "structures.dat", "robots.dat" })
        {
            GameMount(game, StringCreate(name));
        }
        GameGo(game, (State*)PlanetSelectStateConstruct((PlanetSelectState*)@new(256u)));
        GameDestroy(game);
        delete(game);
        return 0;
    }
}
