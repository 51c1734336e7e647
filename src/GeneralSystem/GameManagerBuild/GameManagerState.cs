
/*
 * Declares one state enum for the whole game and one for gameplay, plus IGameManager, whose ten
 * void methods an implementer must supply. The bool flags on restart, lobby and close are passed
 * straight to that implementer.
 */
namespace RaldaLor.Scripts.GeneralSystem.GameManagerBuild
{
    
    public enum GameManagerStateGeneral
    {
        Initialization,
        Loading,
        Lobby,
        LobbyWorldSelector,
        Gameplay, 
        Settings,
        Selection
    }
    
     public enum GameManagerStateGameplay
    {
       /// <summary>
       /// None is 0, so an unset gameplay state reads as None.
       /// </summary>
       None, Start, Restart, End, CompleteLevel,Pause,Resume 
    }
    public interface IGameManager
    {
        void StartGame();
        void RestartGame(bool canAsk);
        void EndGame();
        void CompleteLevelGame();
        void PauseGame();
        void ResumeGame();
        void SettingsGame();
        void LobbyGame(bool canAsk);
        void LobbyWorldGame();
        void CloseGame(bool open, bool confirm);
    }
}
