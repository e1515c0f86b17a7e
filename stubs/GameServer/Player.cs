// Stand-in for the game's PHP server: the record it keeps per player (in memory only).
public class Player
{
	public string Id, Nick, Key;
	public int Ap = 10, Cash = 1000, Gold = 0;	// the new-account reply carries no gold, so the game starts it at 0
	public int LastStage = 0, LastWorld = 1, SelectedPet = 0, PurchaseCount = 0;
	public List<int> Pets = new List<int>();
	public SortedDictionary<int, int> Items = new SortedDictionary<int, int>();
	public SortedDictionary<int, Stage> Stages = new SortedDictionary<int, Stage>();

	public int Score => Stages.Values.Sum(s => s.Score);

	public class Stage { public int Score, Heart, World; }
}
