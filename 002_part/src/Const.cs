/// <summary>
/// The zombie kinds of each tier, from the weakest (t1) to the strongest (t4).
/// </summary>
public class Const {

    public static readonly string[] t1 = { "zombie_walker", "zombie_runner" };

    public static readonly string[] t2 = { "zombie_fat" };

    public static readonly string[] t3 = { "zombie_armored" };

    public static readonly string[] t4 = { "zombie_giant" };
}
