/// <summary>
/// The player's marble: it teleports and is held by gravity switches like the board's marbles.
/// </summary>
public class Model_Marble : Static_Object_Marble {
}
