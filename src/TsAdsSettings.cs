/// <summary>
/// Choices for TsAdsManager's inspector fields; their names are what it compares ToString() with.
/// </summary>
public enum AMPosition { Top, Bottom }

public enum AccountName { JalvaNex, DorralorStudio, BrameFen, TalriZa, BrataLio, SelvaLin, RenbeBex }

public enum GameType { Game2D, Game3D }
