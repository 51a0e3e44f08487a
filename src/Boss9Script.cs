public class Boss9Script : BossScript {
}
