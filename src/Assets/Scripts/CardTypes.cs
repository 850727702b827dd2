/*
 * Gives fixed numeric codes to some card and enemy kinds.
 */
namespace gw.kit {
	public enum CardType {
		INF_TRAP = -1,
		BOSS4 = 39
	}

	public enum EnemyType {
		BOSS4 = 4,
		BOSS6 = 6
	}
}
