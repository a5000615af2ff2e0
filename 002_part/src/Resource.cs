/// <summary>
/// An amount of gold and cash.
/// </summary>
public class Resource {

    public int gold;

    public int cash;

    public Resource(int gold, int cash) {
        this.gold = gold;
        this.cash = cash;
    }

    public static Resource operator +(Resource a, Resource b) {
        return new Resource(a.gold + b.gold, a.cash + b.cash);
    }
}
