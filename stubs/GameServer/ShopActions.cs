// Stand-in for the game's server: shop/post (coins, accessories, character images) and the blank JPEG.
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

	#region blank JPEG
	/// <summary>A 64×64 white baseline greyscale JPEG, served for a user with no image.</summary>
	public static readonly byte[] BlankJpeg = EncodeWhite(64);

	/// <summary>Every 8×8 block has only a DC value: 1016 (white) in the first block, difference 0 after it.</summary>
	static byte[] EncodeWhite(int size)
	{
		var bytes = new List<byte> { 0xFF, 0xD8 };
		bytes.AddRange(new byte[] { 0xFF, 0xDB, 0x00, 0x43, 0x00 });               // DQT: table 0, all ones
		bytes.AddRange(Enumerable.Repeat((byte)1, 64));
		bytes.AddRange(new byte[] { 0xFF, 0xC0, 0x00, 0x0B, 0x08, (byte)(size >> 8), (byte)size, (byte)(size >> 8), (byte)size, 0x01, 0x01, 0x11, 0x00 });
		bytes.AddRange(new byte[] { 0xFF, 0xC4, 0x00, 0x15, 0x00, 1, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0x00, 0x0A }); // DC: 0 → "0", 10 → "10"
		bytes.AddRange(new byte[] { 0xFF, 0xC4, 0x00, 0x14, 0x10, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0x00 });       // AC: end of block → "0"
		bytes.AddRange(new byte[] { 0xFF, 0xDA, 0x00, 0x08, 0x01, 0x01, 0x00, 0x00, 0x3F, 0x00 });
		var bits = new List<bool>();
		void Put(int value, int count) { for (int i = count - 1; i >= 0; i--) bits.Add(((value >> i) & 1) == 1); }
		Put(0b10, 2); Put(1016, 10); Put(0, 1);
		for (int block = 1; block < (size / 8) * (size / 8); block++)
			Put(0, 2);
		while (bits.Count % 8 != 0)
			bits.Add(true);
		for (int i = 0; i < bits.Count; i += 8) {
			byte b = 0;
			for (int j = 0; j < 8; j++)
				b = (byte)((b << 1) | (bits[i + j] ? 1 : 0));
			bytes.Add(b);
			if (b == 0xFF)
				bytes.Add(0x00);
		}
		bytes.AddRange(new byte[] { 0xFF, 0xD9 });
		return bytes.ToArray();
	}
	#endregion
}
