/// <summary>
/// What one slot of a block's lane holds.
/// </summary>
public enum ItemType { None, Train, SlantTrain, Barigade }
