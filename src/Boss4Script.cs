/// <summary>
/// Declares no members; all its behaviour comes from BossScript.
/// </summary>
public class Boss4Script : BossScript {
}
