/// <summary>
/// A step's or a button's colour. red is 0 and blue 1: HomeManger compares (int) of a button colour with
/// color678, and StepScript.StepColor maps texture 0, 1, 2 to red, blue, mix.
/// </summary>
public enum stepClr {
	red,
	blue,
	mix,
	grey,
	none
}
