public static partial class Scenes
{
    static void Tutorial() { }
    static void Game(bool hard) { }
    static void Rank() { }
}
