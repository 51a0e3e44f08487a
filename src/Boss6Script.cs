/// <summary>
/// Declares nothing of its own; Boss picks it by name for episode 1.
/// </summary>
public class Boss6Script : BossScript {
}
