/// <summary>
/// Declares nothing of its own; Boss picks it by name for episode 2.
/// </summary>
public class Boss7Script : BossScript {
}
