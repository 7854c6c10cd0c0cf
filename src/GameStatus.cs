/// <summary>
/// Holds the current save object plus four fixed price tables, and writes the save object to disk
/// through the save controller. LoadGameStatus must run before SaveGameStatus, because it alone
/// sets saveManager; saving first dereferences a null field and throws. This class declares the
/// tables but never reads them itself.
/// </summary>
public class GameStatus
{
    public GameSaves gameSaves;
    private SaveController saveManager;
	
	/// <summary>
	/// All ten rows are identical, so only the column picks a price: column 0 is 0, columns 1 to 5
	/// rise by 1000, and columns 6 to 10 repeat them, so [4, 7] is 2000. Rows 0 to 9 and columns 0
	/// to 10 are valid; any other index throws IndexOutOfRangeException.
	/// </summary>
	internal int[,] primaryWeaponsPrices = new int[,] { 					// primary weapons availability and prices
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000} 
		}; 
	
	/// <summary>
	/// Same layout as the primary table, shifted up by 1000: columns 1 to 5 hold 2000 to 6000, so
	/// [0, 6] is 2000.
	/// </summary>
	internal int[,] secondaryWeaponsPrices = new int[,] { 					// secondary weapons availability and prices
		{	0,	2000,	3000,	4000,	5000,	6000,	2000,	3000,	4000,	5000,	6000}, 
		{	0,	2000,	3000,	4000,	5000,	6000,	2000,	3000,	4000,	5000,	6000}, 
		{	0,	2000,	3000,	4000,	5000,	6000,	2000,	3000,	4000,	5000,	6000}, 
		{	0,	2000,	3000,	4000,	5000,	6000,	2000,	3000,	4000,	5000,	6000}, 
		{	0,	2000,	3000,	4000,	5000,	6000,	2000,	3000,	4000,	5000,	6000}, 
		{	0,	2000,	3000,	4000,	5000,	6000,	2000,	3000,	4000,	5000,	6000}, 
		{	0,	2000,	3000,	4000,	5000,	6000,	2000,	3000,	4000,	5000,	6000}, 
		{	0,	2000,	3000,	4000,	5000,	6000,	2000,	3000,	4000,	5000,	6000}, 
		{	0,	2000,	3000,	4000,	5000,	6000,	2000,	3000,	4000,	5000,	6000}, 
		{	0,	2000,	3000,	4000,	5000,	6000,	2000,	3000,	4000,	5000,	6000} 
		};
	
	/// <summary>
	/// Same layout again, starting at 3000, so [9, 10] is 7000.
	/// </summary>
	internal int[,] specialWeaponsPrices = new int[,] { 					// special weapons availability and prices
		{	0,	3000,	4000,	5000,	6000,	7000,	3000,	4000,	5000,	6000,	7000}, 
		{	0,	3000,	4000,	5000,	6000,	7000,	3000,	4000,	5000,	6000,	7000}, 
		{	0,	3000,	4000,	5000,	6000,	7000,	3000,	4000,	5000,	6000,	7000}, 
		{	0,	3000,	4000,	5000,	6000,	7000,	3000,	4000,	5000,	6000,	7000}, 
		{	0,	3000,	4000,	5000,	6000,	7000,	3000,	4000,	5000,	6000,	7000}, 
		{	0,	3000,	4000,	5000,	6000,	7000,	3000,	4000,	5000,	6000,	7000}, 
		{	0,	3000,	4000,	5000,	6000,	7000,	3000,	4000,	5000,	6000,	7000}, 
		{	0,	3000,	4000,	5000,	6000,	7000,	3000,	4000,	5000,	6000,	7000}, 
		{	0,	3000,	4000,	5000,	6000,	7000,	3000,	4000,	5000,	6000,	7000}, 
		{	0,	3000,	4000,	5000,	6000,	7000,	3000,	4000,	5000,	6000,	7000} 
		}; 
	
	/// <summary>
	/// Holds exactly the same values as primaryWeaponsPrices.
	/// </summary>
	internal int[,] suitPrices = new int[,] { 								// suit availability and prices
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000}, 
		{	0,	1000,	2000,	3000,	4000,	5000,	1000,	2000,	3000,	4000,	5000} 
		}; 
	
    /// <summary>
    /// Fetches the save controller from the global GameController, so this must run after that
    /// controller exists.
    /// </summary>
    public void LoadGameStatus(GameSaves _gameSaves)
    {
        gameSaves = _gameSaves;
        saveManager = GameController.current.GetSaveController();
    }
	
	/// <summary>
	/// Serializes the current gameSaves object to the filename and save path that SaveController's
	/// constants define.
	/// </summary>
	public void SaveGameStatus()
	{
		saveManager.SaveData<GameSaves>(gameSaves, SaveController.gamePropertiesFilename, SaveController.gameSavePath);
	}
}
