/*
 * Two byte enums, GameState with seventeen members and GameplayState with thirteen. Each begins
 * with None at 0, the value every unset field holds.
 */
namespace RaldaLor.Scripts.GeneralSystem.GameManagerBuild
{
    //States
    public enum GameState: byte
    {
        None, MainMenu, Options, LevelSelection, Loading, InGame, GlobalPause, GameOver,
        ResultsScreen, Saving, LoadingSave, Multiplayer, ExitingGame, SpectatorMode, 
        UnlockingContent, UpdatingResources, SystemTesting
    }
    
    public enum GameplayState: byte
    {
        None, LevelStart, Playing, Paused, Victory, Defeat, SpecialEvent, BossPreparation,
        LevelTransition, Countdown, Tutorial, Overtime, Cinematic
    }
}
