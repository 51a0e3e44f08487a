/// <summary>
/// Declares nothing of its own; Boss picks it by name for episode 3.
/// </summary>
public class Boss8Script : BossScript {
}
