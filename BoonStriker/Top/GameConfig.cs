/*
 * Three fixed difficulty presets; the private constructor lets no others exist. TopScene starts
 * RetryCount at MaxRetryCount, so HARD's 0 ends the game on the first death, and it adds
 * RecoverLife to the player's Life after each cleared stage.
 */
namespace BoonStriker.Top
{
  public class GameConfig
  {
    public static readonly GameConfig EASY = new GameConfig();
    public static readonly GameConfig NORMAL = new GameConfig();
    public static readonly GameConfig HARD = new GameConfig();

    public string Label { get; private set; }
    public int MaxRetryCount { get; private set; }
    public int RecoverLife { get; private set; }

    private GameConfig()
    {
    }

    static GameConfig()
    {
      EASY.Label = "ゆとり";
      EASY.MaxRetryCount = 99;
      EASY.RecoverLife = 32;
      
      NORMAL.Label = "ふつう";
      NORMAL.MaxRetryCount = 3;
      NORMAL.RecoverLife = 16;
      
      HARD.Label = "VIP";
      HARD.MaxRetryCount = 0;
      HARD.RecoverLife = 0;
    }
  }
}
