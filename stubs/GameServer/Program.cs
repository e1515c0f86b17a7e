// Stand-in for the game's PHP server (http://game.server.example/game_mine/...). The game reaches it
// through http_proxy; each address CServerAdapter posts to is answered with the JSON fields its
// OnHttpResponse_* reads, from the posted form and one in-memory Player per id (found by the
// session key after login). Every reply has result (0 ok) and message.
using System.Text.Json;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();

var players = new Dictionary<string, Player>();
int nLogins = 0;

object Fail(int result, string message) => new { result, message };

int N(IFormCollection f, string name) => int.TryParse(f[name], out int n) ? n : 0;

// Answers one address; the handler gets the form (and the player of the posted key, when bKey).
void Post(string path, bool bKey, Func<IFormCollection, Player, object> handler)
{
	app.MapPost("/game_mine/" + path, async (HttpContext ctx) =>
	{
		IFormCollection f = ctx.Request.HasFormContentType ? await ctx.Request.ReadFormAsync() : FormCollection.Empty;
		lock (players)
		{
			Player p = bKey ? players.Values.FirstOrDefault(x => x.Key == f["key"]) : null;
			return Results.Json(bKey && p == null ? Fail(4, "unknown key") : handler(f, p));
		}
	});
}

// Login: a new id gets an account and result 99; a known id gets result 0 and all its data.
Post("login/index.php", false, (f, _) =>
{
	string id = f["id"];
	if (string.IsNullOrEmpty(id))
		return Fail(2, "no id");
	string key = "key" + (++nLogins);
	if (!players.TryGetValue(id, out Player p))
	{
		players[id] = p = new Player { Id = id, Nick = f["nick"], Key = key };
		return new { result = 99, message = "account created", ap = p.Ap, key, cash = p.Cash };
	}
	if (!string.IsNullOrEmpty(f["nick"]))
		p.Nick = f["nick"];
	p.Key = key;
	return new
	{
		result = 0, message = "ok", key,
		datamember = new[] { new { laststage = p.LastStage, gamemoney = p.Gold, cash = p.Cash, nickname = p.Nick ?? "",
			ap = p.Ap, selectedpet = p.SelectedPet, score = p.Score, lastworld = p.LastWorld, purchasecount = p.PurchaseCount } },
		datapet = p.Pets.Select(x => new { petid = x }),
		dataitem = p.Items.Select(x => new { itemid = x.Key, count = x.Value }),
		datapost = new object[0],
		datastage = p.Stages.Select(x => new { stage = x.Key, score = x.Value.Score, hartgrade = x.Value.Heart, worldid = x.Value.World }),
	};
});

// Stage start: the client has already paid locally and posts what it has left.
Post("set/shop/itembuyinstage.php", true, (f, p) =>
{
	if (N(f, "ap") < 0 || N(f, "gamemoney") < 0)
		return Fail(1, "not enough ap or gold");
	p.Ap = N(f, "ap");
	p.Gold = N(f, "gamemoney");
	if (!string.IsNullOrEmpty(f["itemdata"]))
		foreach (JsonElement e in JsonDocument.Parse(f["itemdata"].ToString()).RootElement.EnumerateArray())
		{
			int id = int.Parse(e.GetProperty("itemid").GetString()), count = int.Parse(e.GetProperty("itemcount").GetString());
			if (count > 0) p.Items[id] = count; else p.Items.Remove(id);
		}
	return Fail(0, "ok");
});

// Continue and slot items: the client posts its cash after paying.
Post("set/shop/itemuseingame.php", true, (f, p) =>
{
	if (N(f, "cash") < 0)
		return Fail(1, "not enough cash");
	p.Cash = N(f, "cash");
	return Fail(0, "ok");
});

Post("set/gameresult/index.php", true, (f, p) =>
{
	int iStage = N(f, "stage");
	if (!p.Stages.TryGetValue(iStage, out Player.Stage s))
		p.Stages[iStage] = s = new Player.Stage();
	s.Score = Math.Max(s.Score, N(f, "score"));
	s.Heart = Math.Max(s.Heart, N(f, "hartgrade"));
	s.World = N(f, "world");
	p.LastStage = Math.Max(p.LastStage, N(f, "laststage"));
	p.Gold = N(f, "gamemoney");
	p.Cash = N(f, "cash");
	return Fail(0, "ok");
});

// Pets owned and the one chosen.
Post("set/pet/petinfo.php", true, (f, p) =>
{
	p.Pets = Enumerable.Range(0, N(f, "petcount")).Select(i => N(f, "petid" + i)).ToList();
	p.SelectedPet = N(f, "selectedpet");
	return Fail(0, "ok");
});

// A pet bought with cash becomes the chosen one.
Post("set/shop/petshop.php", true, (f, p) =>
{
	int iPet = N(f, "petid"), nPrice = N(f, "price");
	if (p.Pets.Contains(iPet))
		return Fail(2, "pet already owned");
	if (p.Cash < nPrice)
		return Fail(1, "not enough cash");
	p.Cash -= nPrice;
	p.Pets.Add(iPet);
	p.SelectedPet = iPet;
	return new { result = 0, message = "ok", resultprice = p.Cash, petid = iPet, selectid = iPet };
});

// Shop: buytype 1 cash bought in the store, 2 paid with gold, 3 gold for cash, 4 AP for cash.
// resultprice is the balance of what was paid. Without buytype (RequestToServer_BuyShop) the posted
// "cash" is the price in cash.
Post("set/shop/itembuyinshop.php", true, (f, p) =>
{
	int iType = N(f, "buytype"), nPrice = N(f, iType == 0 ? "cash" : "price"), nAdd = N(f, "addvalue");
	if (iType == 1)
	{
		p.Cash += nAdd;
		p.PurchaseCount++;
	}
	else if (iType == 2)
	{
		if (p.Gold < nPrice)
			return Fail(1, "not enough gold");
		p.Gold -= nPrice;
	}
	else
	{
		if (p.Cash < nPrice)
			return Fail(1, "not enough cash");
		p.Cash -= nPrice;
		if (iType == 3) p.Gold += nAdd;
		if (iType == 4) p.Ap += nAdd;
	}
	return new { result = 0, message = "ok", buytype = iType, resultprice = iType == 2 ? p.Gold : p.Cash, addvalue = nAdd };
});

Post("set/shop/itembuyap.php", true, (f, p) =>
{
	int nPrice = N(f, "price"), nAdd = N(f, "addvalue");
	if (p.Cash < nPrice)
		return Fail(1, "not enough cash");
	p.Cash -= nPrice;
	p.Ap += nAdd;
	return new { result = 0, message = "ok", resultprice = p.Cash, addvalue = nAdd };
});

Post("set/nextworld/index.php", true, (f, p) =>
{
	int nPrice = N(f, "cash");
	if (p.Cash < nPrice)
		return Fail(1, "not enough cash");
	p.Cash -= nPrice;
	p.LastWorld = N(f, "lastworld");
	return new { result = 0, message = "ok", cash = p.Cash, lastworld = p.LastWorld };
});

// Ad reward: type 1 gives cash, type 2 AP (CMainScene.RewardAfterAD).
Post("set/ad/index.php", true, (f, p) =>
{
	if (N(f, "type") == 1) p.Cash += N(f, "reward"); else p.Ap += N(f, "reward");
	return Fail(0, "ok");
});

Post("set/ap/chargeap.php", true, (f, p) =>
{
	p.Ap = N(f, "ap");
	return Fail(0, "ok");
});

// Every player by total score (the sum of the best stage scores).
Post("set/rank/index.php", true, (f, p) =>
{
	List<Player> list = players.Values.OrderByDescending(x => x.Score).ThenBy(x => x.Id).ToList();
	return new
	{
		result = 0, message = "ok", count = list.Count,
		allname = string.Join("%", list.Select(x => x.Nick ?? x.Id)),
		allscore = string.Join("%", list.Select(x => x.Score)),
		myrank = list.IndexOf(p) + 1, myscore = p.Score,
	};
});

app.Run();
