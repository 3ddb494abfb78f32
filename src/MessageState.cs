/// <summary>
/// Seven named states with fixed integer values 0 through 6.
/// </summary>
public enum MessageState
{
	OK = 0,
	YES = 1,
	NO = 2,
	RATED = 3,
	REMIND = 4,
	DECLINED = 5,
	CLOSED = 6,
}
