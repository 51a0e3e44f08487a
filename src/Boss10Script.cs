/// <summary>
/// Declares nothing of its own; Boss picks it by name for episode 5.
/// </summary>
public class Boss10Script : BossScript {
}
