/// <summary>
/// Shows a maio video when one is ready (title's maio button); does nothing otherwise.
/// </summary>
public class showMaio
{
    public void Show()
    {
        if (Maio.Maio.CanShow())
        {
            Maio.Maio.Show();
        }
    }
}
