// Stand-in for the game's server: shop/post (coins, accessories, character images).
namespace GameServer;

public static class ShopActions
{
	/// <summary>pic_name points at the admin host, as the game's server did; the client's WWW sends it to GAME_SERVER_URL.</summary>
	public const string ImageBase = "http://admin.gameserver.example/images/";

	public static Obj Handle(GameStore store, Fields f)
	{
		GameUser u = store.ById(f["user_id"]);
		if (u == null)
			return Reply.Error("1", Reply.UnknownUser);
		switch (f["action"]) {
		case "userGetCoin":
			int amount = f.Int("costs", 0);
			if (amount <= 0 || amount > 100000)
				return Reply.Error("1", "invalid coin pack");
			u.Coins += amount;
			return Reply.Ok(new Obj { ["costs"] = Reply.S(u.Coins) });
		case "userGetAcces":
			return Reply.Ok(Tables.Accessories.Select(a => new Obj { ["name"] = a, ["level"] = Reply.S(u.Accessories[a]) }).ToList());
		case "userGetAccesCost": return AccessoryOffer(u, f["name"]);
		case "userAddAcces": return BuyAccessory(u, f);
		case "userAddImage":
			byte[] image = f.File("userPic");
			if (image == null || image.Length == 0)
				return Reply.Error("1", "no image received");
			u.Image = image;
			return Reply.Ok(new Obj { ["pic_name"] = ImageBase + u.Id + ".jpg" });
		case "userGetImage":
			if (u.Image == null)
				return Reply.Error("1", "no image");
			return Reply.Ok(new Obj { ["pic_name"] = ImageBase + u.Id + ".jpg" });
		}
		return Reply.Error("1", "unknown action");
	}

	/// <summary>The next level of an accessory (levels "1".."5").</summary>
	static Obj AccessoryOffer(GameUser u, string name)
	{
		if (!u.Accessories.TryGetValue(name, out int level))
			return Reply.Error("1", "unknown accessory");
		if (level >= Tables.MaxAccessoryLevel)
			return Reply.Error("1", "you have reached the highest level");
		int next = level + 1;
		return Reply.Ok(new Obj {
			["name"] = name, ["level"] = Reply.S(next), ["energy_max"] = Reply.S(Tables.AccessoryEnergy(next)), ["cost"] = Reply.S(Tables.AccessoryCost(next))
		});
	}

	static Obj BuyAccessory(GameUser u, Fields f)
	{
		string name = f["name"];
		if (!u.Accessories.TryGetValue(name, out int level) || level >= Tables.MaxAccessoryLevel || f.Int("level", level + 1) != level + 1)
			return Reply.Error("1", "this accessory cannot be bought");
		int next = level + 1, cost = Tables.AccessoryCost(next);
		if (u.Coins < cost)
			return Reply.Error("1", Reply.NoCoins);
		u.Coins -= cost;
		u.Accessories[name] = next;
		u.MaxEnergy += Tables.AccessoryEnergy(next);
		return Reply.Ok(new Obj { ["costs"] = Reply.S(u.Coins), ["max_energy"] = Reply.S(u.MaxEnergy), ["name"] = name, ["level"] = Reply.S(next) });
	}
}
