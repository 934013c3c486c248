/// <summary>
/// An X / Y counter whose Y is set to the current rent.
/// </summary>
public class TextCoins : TextXOutOfY
{
    public void SetRent(int value)
    {
        SetMax(value);
    }
}
