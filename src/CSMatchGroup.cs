/// <summary>
/// One match of the tournament bracket and its score.
/// </summary>
public class CSMatchGroup
{
    public PlayerInfo player1;
    public PlayerInfo player2;
    public int score1;
    public int score2;
}
