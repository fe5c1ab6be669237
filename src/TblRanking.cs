/// <summary>
/// ランキングの1行
/// </summary>
public class TblRanking
{
    public int     rank;
    public MstUser userData;
}
