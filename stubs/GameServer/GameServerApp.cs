// Stand-in for the game's server: builds the web app, maps every endpoint by path (any host) and writes the JSON replies.
global using Obj = System.Collections.Generic.Dictionary<string, object>;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;

namespace GameServer;

public static class GameServerApp
{
	public const string DefaultUrl = "http://127.0.0.1:5080";

	/// <summary>The page that answers any GET of "/" (the internet check arrives as a proxy request for google.com).</summary>
	public const string CheckPage = "<!doctype html><html itemscope=\"\" itemtype=\"http://schema.org/WebPage\"><head><title>GameServer</title></head><body>ok</body></html>";

	static readonly JsonSerializerOptions jsonOptions = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	/// <summary>Builds the app on the loopback address of --urls (or ASPNETCORE_URLS, else DefaultUrl), keeping its users in
	/// the file of --data when given. Start it with StartAsync or Run.</summary>
	public static WebApplication Build(string[] args)
	{
		var builder = WebApplication.CreateBuilder(new WebApplicationOptions {
			Args = args,
			ApplicationName = typeof(GameServerApp).Assembly.GetName().Name,
			ContentRootPath = AppContext.BaseDirectory
		});
		string urls = builder.Configuration["urls"];
		if (string.IsNullOrWhiteSpace(urls))
			urls = DefaultUrl;
		foreach (string url in urls.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			if (!IsLoopback(url))
				throw new ArgumentException("The game's server stand-in listens on loopback only, not on " + url);
		builder.WebHost.UseUrls(urls);
		builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
		builder.Services.AddSingleton(new GameStore(builder.Configuration["data"]));

		var app = builder.Build();
		app.MapGet("/", () => Results.Content(CheckPage, "text/html; charset=utf-8"));
		app.MapGet("/images/{file}", (string file, GameStore store) => {
			byte[] image;
			lock (GameStore.Sync)
				image = store.ById(Path.GetFileNameWithoutExtension(file))?.Image;
			return image == null ? Results.NotFound() : Results.Bytes(image, "image/jpeg");
		});
		Map(app, "/user/post", UserActions.Handle);
		Map(app, "/user/checkusernameexist", UserActions.CheckName);
		Map(app, "/eat/post", EatActions.Handle);
		Map(app, "/train/post", PlayActions.Train);
		Map(app, "/sleep/post", PlayActions.Sleep);
		Map(app, "/work/post", PlayActions.Work);
		Map(app, "/shop/post", ShopActions.Handle);
		return app;
	}

	/// <summary>The first address the started app listens on, e.g. http://127.0.0.1:41234.</summary>
	public static string Address(WebApplication app) =>
		app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();

	static bool IsLoopback(string url)
	{
		if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
			return false;
		return uri.Host == "localhost" || (IPAddress.TryParse(uri.Host.Trim('[', ']'), out IPAddress ip) && IPAddress.IsLoopback(ip));
	}

	static void Map(WebApplication app, string path, Func<GameStore, Fields, Obj> handler)
	{
		app.MapMethods(path, new[] { "GET", "POST" }, async (HttpContext context, GameStore store) => {
			Fields fields = await Fields.Read(context.Request);
			Obj reply;
			lock (GameStore.Sync) {
				reply = handler(store, fields);
				store.Save();
			}
			return Results.Text(JsonSerializer.Serialize(reply, jsonOptions), "application/json", Encoding.UTF8);
		});
	}
}

/// <summary>The fields of one request: query and form (url-encoded or multipart) together; a missing field reads as "".</summary>
public sealed class Fields
{
	readonly Dictionary<string, string> values = new();
	readonly Dictionary<string, byte[]> files = new();

	public string this[string key] => values.TryGetValue(key, out string value) ? value : "";

	public byte[] File(string key) => files.TryGetValue(key, out byte[] bytes) ? bytes : null;

	public int Int(string key, int fallback) =>
		int.TryParse(this[key].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : fallback;

	public double Number(string key) =>
		double.TryParse(this[key].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : 0;

	public static async Task<Fields> Read(HttpRequest request)
	{
		var fields = new Fields();
		foreach (var pair in request.Query)
			fields.values[pair.Key] = pair.Value.ToString();
		if (!request.HasFormContentType)
			return fields;
		try {
			IFormCollection form = await request.ReadFormAsync();
			foreach (var pair in form)
				fields.values[pair.Key] = pair.Value.ToString();
			foreach (IFormFile file in form.Files) {
				using var memory = new MemoryStream();
				await file.CopyToAsync(memory);
				fields.files[file.Name] = memory.ToArray();
			}
		} catch (Exception e) when (e is InvalidDataException || e is IOException || e is BadHttpRequestException) {
			// A broken body leaves only the query fields.
		}
		return fields;
	}
}

/// <summary>Reply shapes: every value the client parses is sent as a JSON string.</summary>
public static class Reply
{
	public const string NoCoins = "insuficient account balance";
	public const string UnknownUser = "unknown user";

	public static Obj Ok(object data, string message = "success") =>
		new() { ["error_code"] = "0", ["error_msg"] = message, ["data"] = data };

	public static Obj Error(string code, string message) =>
		new() { ["error_code"] = code, ["error_msg"] = message };

	/// <summary>A reply whose keys the client reads at the top level, beside error_code.</summary>
	public static Obj Top(string code, string message, Obj values)
	{
		Obj reply = Error(code, message);
		foreach (var pair in values)
			reply[pair.Key] = pair.Value;
		return reply;
	}

	public static string S(int value) => value.ToString(CultureInfo.InvariantCulture);
}
