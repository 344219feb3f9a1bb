// Stands in for GalmeDor's product servers: content, search, collections, member recipes (UGR), reactions and ratings,
// the legacy cookbooks API, the remote JSON documents, JW Player playlists, images, the identity server and Mailgun.
// One ASP.NET Core app; the services are told apart by the request's Host header. State lives in Store (app.Services).
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using static GalmeDorApi.Store;

namespace GalmeDorApi;

/// <summary>
/// Every service's routes hang off one WebApplication and share one Store, whose lists the handlers
/// read and change directly. That sharing is only sound because the gate in Create runs one request
/// at a time.
/// </summary>
public static class ApiServer
{
    /// <summary>
    /// Used when Create gets no url and configuration has no urls setting.
    /// </summary>
    public const string DefaultUrl = "http://127.0.0.1:5080";
    /// <summary>
    /// The same bytes are returned for every image request, whatever path is asked for.
    /// </summary>
    static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
    /// <summary>
    /// HMAC key that signs id tokens in IdToken. Bearer checks do not verify signatures, because
    /// Auth looks access tokens up in Store.Sessions instead.
    /// </summary>
    static readonly byte[] JwtKey = Encoding.UTF8.GetBytes("galmedor-identity-stand-in-key");

    /// <summary>Builds the server (not started). url: where to listen (null: --urls/ASPNETCORE_URLS, else 5080); dataDir: the seed folder.</summary>
    public static WebApplication Create(string url = null, string[] args = null, string dataDir = null)
    {
        var builder = WebApplication.CreateBuilder(args ?? []);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        // An explicit url always wins. Without one, an existing urls setting (from --urls or
        // ASPNETCORE_URLS) is kept, and only its absence falls back to DefaultUrl.
        if (url != null || string.IsNullOrEmpty(builder.Configuration["urls"])) builder.WebHost.UseUrls(url ?? DefaultUrl);
        // Loaded once and registered as a singleton, so GetStore and every handler see the same
        // instance.
        var store = Store.Load(dataDir ?? Path.Combine(AppContext.BaseDirectory, "data"));
        builder.Services.AddSingleton(store);
        var app = builder.Build();
        var gate = new SemaphoreSlim(1, 1);   // one request at a time: the store is plain lists
        // The semaphore is held across the whole of next(), including awaited body reads, so
        // handlers never interleave; a slow request holds up every host.
        app.Use(async (ctx, next) => { await gate.WaitAsync(); try { await next(); } finally { gate.Release(); } });
        // Each call makes a new group matched only on the Host header. Asking for the same host
        // twice, with and without auth, lets anonymous reads and bearer-protected writes share one
        // host.
        RouteGroupBuilder Host(string host, bool auth = false)
        {
            var g = app.MapGroup("").RequireHost(host);
            if (auth) g.AddEndpointFilter(async (c, next) =>   // the user the identity stand-in issued the bearer token for
            {
                // A missing, unknown, revoked or expired token returns 401 before the handler
                // runs. Otherwise the user is stored in Items, where Me reads it.
                if (Auth(c.HttpContext, store) is not { } u) return Unauthorized();
                c.HttpContext.Items["user"] = u;
                return await next(c);
            });
            return g;
        }
        Content(Host("content.api.foodhub.example"), store);
        Search(Host("search.api.foodhub.example"), store);
        Collections(Host("collections.api.foodhub.example", true), store);
        // Ugr, Reactions and Identity receive a public group and a protected group for the same
        // host; which group a route is mapped on decides whether it needs a token.
        Ugr(Host("ugr.api.foodhub.example"), Host("ugr.api.foodhub.example", true), store);
        Reactions(Host("reactions.api.foodhub.example"), Host("reactions.api.foodhub.example", true), store);
        // Others maps its routes on the app with per-route host constraints, including catch-all
        // image routes that only answer on the image hosts.
        Others(app, store);
        Identity(Host("identity.foodhub.example"), Host("identity.foodhub.example", true), store);
        return app;
    }

    /// <summary>
    /// Returns the singleton registered in Create, the same instance every handler changes.
    /// </summary>
    public static Store GetStore(this WebApplication app) => app.Services.GetRequiredService<Store>();

    // ---------- helpers ----------
    static IResult J(JsonNode n, int status = 200) => Results.Text(n?.ToJsonString(Json) ?? "null", "application/json", Encoding.UTF8, status);
    /// <summary>
    /// The body imitates a Hydra error, repeating the message under description and carrying the
    /// status as a string; the HTTP status matches it.
    /// </summary>
    static IResult Err(int status, string message) => J(new JsonObject { ["@type"] = "hydra:Error", ["hydra:description"] = message, ["status"] = status.ToString(), ["description"] = message }, status);
    static IResult NotFound() => Err(404, "Not Found");
    static IResult Unauthorized() => J(new JsonObject { ["error"] = "invalid_token" }, 401);

    /// <summary>
    /// total is the count before paging, so a client can tell whether more pages follow.
    /// </summary>
    static JsonObject Hydra(string id, IEnumerable<JsonNode> items, int total) => new()
    {
        ["@id"] = id, ["@type"] = "hydra:Collection", ["hydra:member"] = Arr(items), ["hydra:totalItems"] = total,
    };

    /// <summary>
    /// Uses Store's Json options. Malformed or empty JSON gives null instead of throwing, and the
    /// handlers turn that null into a 400.
    /// </summary>
    static async Task<T> Body<T>(HttpRequest r) where T : class
    {
        try { return await JsonSerializer.DeserializeAsync<T>(r.Body, Json); } catch (JsonException) { return null; }
    }

    /// <summary>
    /// A missing or non-numeric value gives def; when a key is repeated, only its first value
    /// counts.
    /// </summary>
    static int Int(HttpRequest r, string key, int def) => int.TryParse(r.Query[key].FirstOrDefault(), out var v) ? v : def;
    /// <summary>
    /// An empty value counts as absent, so search= behaves like no search at all.
    /// </summary>
    static string Q(HttpRequest r, string key) => r.Query[key].FirstOrDefault() is { Length: > 0 } s ? s : null;
    /// <summary>
    /// Accepts both the clientId[]=1&amp;clientId[]=2 and the clientId=1 styles, merges them and
    /// drops empty values.
    /// </summary>
    static string[] Ids(HttpRequest r) => r.Query["clientId[]"].Concat(r.Query["clientId"]).Where(s => !string.IsNullOrEmpty(s)).ToArray();
    /// <summary>
    /// Takes the last path segment of an IRI, so /v1/collections/12 gives 12; null or a non-number
    /// gives 0.
    /// </summary>
    static int IdOf(string iri) => int.TryParse(iri?.Split('/').Last(), out var v) ? v : 0;

    /// <summary>
    /// limit and page are both clamped to at least 1. For example, limit=10&amp;page=3 over 25
    /// items skips 20 and returns 5 with Total 25, and a page past the end returns an empty list
    /// with the true total.
    /// </summary>
    static (List<T> Items, int Total) Page<T>(IEnumerable<T> src, HttpRequest r, string limitKey = "limit")
    {
        var all = src.ToList();
        int limit = Math.Max(1, Int(r, limitKey, 30)), page = Math.Max(1, Int(r, "page", 1));
        return (all.Skip((page - 1) * limit).Take(limit).ToList(), all.Count);
    }

    /// <summary>
    /// limitKey lets the reactions routes page by itemsPerPage instead of limit.
    /// </summary>
    static IResult HydraPage<T>(string id, IEnumerable<T> src, HttpRequest r, Func<T, JsonNode> view, string limitKey = "limit")
    {
        var (items, total) = Page(src, r, limitKey);
        return J(Hydra(id, items.Select(view), total));
    }

    /// <summary>
    /// Sorts by the given id key. Only the exact value desc reverses the order; anything else, or
    /// nothing, uses defaultOrder.
    /// </summary>
    static IEnumerable<T> Ordered<T>(IEnumerable<T> src, HttpRequest r, Func<T, int> id, string defaultOrder = "asc")
        => (Q(r, "order[created]") ?? defaultOrder) == "desc" ? src.OrderByDescending(id) : src.OrderBy(id);

    /// <summary>
    /// Only meaningful on routes behind the auth filter, which sets this item.
    /// </summary>
    static User Me(HttpContext ctx) => (User)ctx.Items["user"];

    /// <summary>
    /// The scheme is matched case-insensitively. The token must equal a stored session's access
    /// token that is neither revoked nor expired, and a session whose sub resolves to no user also
    /// gives null.
    /// </summary>
    static User Auth(HttpContext ctx, Store s)
    {
        var h = ctx.Request.Headers.Authorization.ToString();
        if (!h.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)) return null;
        var token = h[7..].Trim();
        var session = s.Sessions.FirstOrDefault(x => x.Access == token && !x.Revoked && x.Expires > DateTime.UtcNow);
        return session == null ? null : s.UserBySub(session.Sub);
    }

    // ---------- content ----------
    static void Content(RouteGroupBuilder g, Store s)
    {
        // Precedence: clientId values first, then id, and otherwise only the lists that are no
        // other list's child.
        IEnumerable<EditorialList> Lists(HttpRequest r)
        {
            var ids = Ids(r);
            if (ids.Length > 0) return s.Lists.Where(l => ids.Contains(l.Id.ToString()));
            if (Q(r, "id") is string id) return s.Lists.Where(l => l.Id.ToString() == id);
            return s.Lists.Where(l => !s.Lists.Any(p => p.Children.Contains(l.Id)));   // unfiltered: the top-level lists (categories)
        }
        // With no clientId values, every recipe is returned.
        IEnumerable<Recipe> Recipes(HttpRequest r) { var ids = Ids(r); return ids.Length == 0 ? s.Recipes : s.Recipes.Where(x => ids.Contains(x.Id.ToString())); }

        // Lists are sorted by id before paging so that pages are stable.
        g.MapGet("/v1/editorial_lists", (HttpRequest r) => HydraPage("/v1/editorial_lists", Lists(r).OrderBy(l => l.Id), r, s.ListJson));
        g.MapGet("/v1/recipes", (HttpRequest r) => HydraPage("/v1/recipes", Recipes(r), r, s.ContentRecipe));
        // The .json variant pages the same way but returns a bare array, with no Hydra wrapper and
        // no total.
        g.MapGet("/v1/recipes.json", (HttpRequest r) => J(Arr(Page(Recipes(r), r).Items.Select(s.ContentRecipe))));
        g.MapGet("/v1/recipes/{id:int}", (int id) => s.Recipe(id) is { } x ? J(s.ContentRecipe(x)) : NotFound());
    }

    // ---------- search ----------
    static readonly Dictionary<string, string> GroupNames = new() { ["diet"] = "Diet", ["meal-type"] = "Meal type", ["cuisine"] = "Cuisine", ["difficulty"] = "Difficulty", ["total-time"] = "Total time", ["category"] = "Category" };

    /// <summary>
    /// Search reads only from the store: it matches text, ranks by title, filters by facets and
    /// pages by offset.
    /// </summary>
    static void Search(RouteGroupBuilder g, Store s)
    {
        g.MapGet("/v4/tabs", () => J(N(new Dictionary<string, object>
        {
            ["recipes"] = new { displayName = "Recipes" }, ["member-recipes"] = new { displayName = "Member recipes" }, ["Recipe-Collections"] = new { displayName = "Recipe collections" },
            ["video"] = new { displayName = "Videos" }, ["guides"] = new { displayName = "Guides" }, ["glossary"] = new { displayName = "Glossary" },
        })));
        g.MapGet("/v4/search", (HttpRequest r) =>
        {
            // Tabs other than the three handled here, such as video or guides, produce no
            // documents, so they return no results and no facet groups.
            var tab = Q(r, "tab") ?? "recipes";
            var docs = tab switch
            {
                "recipes" => s.Recipes.Select(s.SearchRecipe),
                "member-recipes" => s.MemberRecipes.Where(m => m.Status == "published").Select(s.SearchMember),
                "recipe-collections" => s.Lists.Where(l => l.Kind == "collection").Select(s.SearchList),
                _ => [],
            };
            var type = Q(r, "type");
            // Every term must appear, case-insensitively, in the document's search text. Documents
            // whose title also contains every term sort first. With no terms every document
            // matches, and the stable sort keeps store order.
            var terms = (Q(r, "search") ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var matching = docs.Where(d => (type == null || (string)d.Item["type"] == type) && terms.All(t => d.Text.Contains(t, StringComparison.OrdinalIgnoreCase)))
                .OrderByDescending(d => terms.All(t => ((string)d.Item["title"]).Contains(t, StringComparison.OrdinalIgnoreCase))).ToList();
            // Collects both filters[key] and filters[key][] query keys. For example,
            // filters[diet][]=vegan&filters[diet][]=vegetarian gives diet mapped to {vegan,
            // vegetarian}; empty values are dropped.
            var filters = r.Query.Select(kv => (m: Regex.Match(kv.Key, @"^filters\[([^\]]+)\](\[\])?$"), kv.Value)).Where(x => x.m.Success)
                .ToDictionary(x => x.m.Groups[1].Value, x => x.Value.Where(v => !string.IsNullOrEmpty(v)).ToHashSet());
            // A document passes when, for each filter group except the one named by except, the
            // group has no values or the document has at least one selected value. That is OR
            // within a group and AND across groups.
            bool Passes(Doc d, string except) => filters.All(f => f.Key == except || f.Value.Count == 0 || (d.Facets.GetValueOrDefault(f.Key)?.Any(v => f.Value.Contains(v.Key)) ?? false));
            var results = matching.Where(d => Passes(d, null)).ToList();
            // Groups follow GroupNames order and appear only if some text-matching document has
            // that facet. The counts for group k ignore k's own filter, so the other values in k
            // stay selectable and show what choosing them would add.
            var groups = GroupNames.Keys.Where(k => matching.Any(d => d.Facets.ContainsKey(k))).Select(k =>
            {
                var selected = filters.GetValueOrDefault(k) ?? [];
                var facets = matching.Where(d => Passes(d, k)).SelectMany(d => d.Facets.GetValueOrDefault(k) ?? []).GroupBy(v => v.Key)
                    .Select(x => (x.Key, x.First().Name, Count: x.Count())).ToList();
                // Selected values that no document carries still appear, with count 0 and a name
                // from Display. Values are then sorted by count descending, then by name, and
                // selected is sent as the strings true or false.
                facets.AddRange(selected.Where(v => facets.All(f => f.Key != v)).Select(v => (v, Display(v), 0)));
                return N(new
                {
                    key = k, displayName = GroupNames[k], selected = selected.Count > 0,
                    facets = facets.OrderByDescending(f => f.Count).ThenBy(f => f.Name).Select(f => new { key = f.Key, displayName = f.Name, selected = selected.Contains(f.Key) ? "true" : "false", count = f.Count }),
                });
            });
            // Search pages by offset and limit, not by page. For example, offset=30&limit=30
            // returns results 31 to 60, and total counts all filtered results.
            int limit = Math.Max(1, Int(r, "limit", 30)), offset = Math.Max(0, Int(r, "offset", 0));
            return J(new JsonObject
            {
                ["data"] = new JsonObject { ["results"] = Arr(results.Skip(offset).Take(limit).Select(d => d.Item)), ["facetGroups"] = Arr(groups) },
                ["pagination"] = N(new { total = results.Count, limit, offset }),
            });
        });
    }

    // ---------- collections, saved items, item connections ----------
    class CollectionBody { public string Client, Title, Description, VanityRef; }
    class SavedItemBody { public string Entity, Client, ClientId, Source; }
    class ConnectionBody { public string Collection, SavedItem; }

    /// <summary>
    /// All these routes sit behind the auth filter. Each lookup is scoped to the caller's sub, so
    /// another user's id gets a 404 rather than a 403.
    /// </summary>
    static void Collections(RouteGroupBuilder g, Store s)
    {
        UserCollection Coll(User u, int id) => s.Collections.FirstOrDefault(c => c.Id == id && c.UserId == u.Sub);
        SavedItem Saved(User u, int id) => s.SavedItems.FirstOrDefault(c => c.Id == id && c.UserId == u.Sub);

        g.MapGet("/v1/collections", (HttpContext ctx) =>
        {
            var u = Me(ctx);
            var uvr = Q(ctx.Request, "userVanityRef");
            return HydraPage("/v1/collections", Ordered(s.Collections.Where(c => c.UserId == u.Sub && (uvr == null || c.UserVanityRef == uvr)), ctx.Request, c => c.Id), ctx.Request, s.CollectionJson);
        });
        g.MapGet("/v1/collections/{id:int}", (HttpContext ctx, int id) => Me(ctx) is var u && Coll(u, id) is { } c ? J(s.CollectionJson(c)) : NotFound());
        g.MapPost("/v1/collections", async (HttpContext ctx) =>
        {
            var u = Me(ctx);
            // Title is required; a malformed body gets this same message.
            if (await Body<CollectionBody>(ctx.Request) is not { Title.Length: > 0 } b) return Err(400, "title: This value should not be blank.");
            var now = DateTime.UtcNow;
            // Client has a default, Description falls back to the title, and a missing vanity ref
            // becomes a random number from 10000000 to 99999998.
            var c = new UserCollection
            {
                Id = s.Next("collection"), UserId = u.Sub, UserVanityRef = u.VanityId, Client = b.Client ?? "bbcsyberel", Title = b.Title, Description = b.Description ?? b.Title,
                VanityRef = string.IsNullOrEmpty(b.VanityRef) ? Random.Shared.Next(10000000, 99999999).ToString() : b.VanityRef, Created = now, Updated = now,
            };
            s.Collections.Add(c);
            return J(s.CollectionJson(c), 201);
        });
        // A partial update: null fields keep their old values, so a title cannot be cleared. Only
        // Title and Description change here.
        g.MapPut("/v1/collections/{id:int}", async (HttpContext ctx, int id) =>
        {
            var u = Me(ctx);
            if (Coll(u, id) is not { } c) return NotFound();
            if (await Body<CollectionBody>(ctx.Request) is not { } b) return Err(400, "Invalid body");
            c.Title = b.Title ?? c.Title; c.Description = b.Description ?? c.Description; c.Updated = DateTime.UtcNow;
            return J(s.CollectionJson(c));
        });
        // The collection's connections are removed as well, but the saved items stay.
        g.MapDelete("/v1/collections/{id:int}", (HttpContext ctx, int id) =>
        {
            var u = Me(ctx);
            if (Coll(u, id) is not { } c) return NotFound();
            s.Collections.Remove(c);
            s.Connections.RemoveAll(x => x.CollectionId == id);
            return Results.NoContent();
        });

        g.MapGet("/v1/saved_items", (HttpContext ctx) =>
        {
            var u = Me(ctx);
            var r = ctx.Request;
            var uvr = Q(r, "userVanityRef");
            var items = s.SavedItems.Where(x => x.UserId == u.Sub && (uvr == null || x.UserVanityRef == uvr));
            // Keeps only items connected to one of the caller's collections that has this vanity
            // ref.
            if (Q(r, "itemConnections.collection.vanityRef") is string cvr)
            {
                var colls = s.Collections.Where(c => c.UserId == u.Sub && c.VanityRef == cvr).Select(c => c.Id).ToList();
                items = items.Where(x => s.Connections.Any(c => c.SavedItemId == x.Id && colls.Contains(c.CollectionId)));
            }
            return HydraPage("/v1/saved_items", Ordered(items, r, x => x.Id), r, s.SavedItemJson);
        });
        g.MapGet("/v1/saved_items/{id:int}", (HttpContext ctx, int id) => Me(ctx) is var u && Saved(u, id) is { } x ? J(s.SavedItemJson(x)) : NotFound());
        // Idempotent on user, entity, source and clientId: a repeat returns the existing item with
        // 200 instead of 201. Entity and source have defaults when omitted.
        g.MapPost("/v1/saved_items", async (HttpContext ctx) =>
        {
            var u = Me(ctx);
            if (await Body<SavedItemBody>(ctx.Request) is not { ClientId.Length: > 0 } b) return Err(400, "clientId: This value should not be blank.");
            string entity = b.Entity ?? "recipe", source = b.Source ?? "content-api";
            var existing = s.SavedItems.FirstOrDefault(x => x.UserId == u.Sub && x.Entity == entity && x.Source == source && x.ClientId == b.ClientId);
            if (existing != null) return J(s.SavedItemJson(existing));
            var now = DateTime.UtcNow;
            var item = new SavedItem { Id = s.Next("saved"), UserId = u.Sub, UserVanityRef = u.VanityId, Entity = entity, Client = b.Client ?? "bbcsyberel", ClientId = b.ClientId, Source = source, Created = now, Updated = now };
            s.SavedItems.Add(item);
            return J(s.SavedItemJson(item), 201);
        });
        g.MapPut("/v1/saved_items/{id:int}", async (HttpContext ctx, int id) =>
        {
            var u = Me(ctx);
            if (Saved(u, id) is not { } x) return NotFound();
            if (await Body<SavedItemBody>(ctx.Request) is not { } b) return Err(400, "Invalid body");
            x.Entity = b.Entity ?? x.Entity; x.Client = b.Client ?? x.Client; x.ClientId = b.ClientId ?? x.ClientId; x.Source = b.Source ?? x.Source; x.Updated = DateTime.UtcNow;
            return J(s.SavedItemJson(x));
        });
        g.MapDelete("/v1/saved_items/{id:int}", (HttpContext ctx, int id) =>
        {
            var u = Me(ctx);
            if (Saved(u, id) is not { } x) return NotFound();
            s.SavedItems.Remove(x);
            // Each collection that held the item gets its Updated stamp bumped before the
            // connections are removed; the lookup needs the connections, so this order matters.
            foreach (var c in s.Connections.Where(c => c.SavedItemId == id)) if (Coll(u, c.CollectionId) is { } coll) coll.Updated = DateTime.UtcNow;
            s.Connections.RemoveAll(c => c.SavedItemId == id);
            return Results.NoContent();
        });

        // Both references are IRIs such as /v1/collections/5, reduced to ids by IdOf, and each
        // must belong to the caller.
        g.MapPost("/v1/item_connections", async (HttpContext ctx) =>
        {
            var u = Me(ctx);
            var b = await Body<ConnectionBody>(ctx.Request);
            if (Coll(u, IdOf(b?.Collection)) is not { } c) return Err(400, "collection: Item not found.");
            if (Saved(u, IdOf(b.SavedItem)) is not { } x) return Err(400, "savedItem: Item not found.");
            // Linking the same pair twice returns the existing connection with 200.
            var existing = s.Connections.FirstOrDefault(k => k.CollectionId == c.Id && k.SavedItemId == x.Id);
            if (existing != null) return J(s.ConnectionJson(existing));
            var conn = new ItemConnection { Id = s.Next("connection"), CollectionId = c.Id, SavedItemId = x.Id, UserId = u.Sub, Added = DateTime.UtcNow };
            s.Connections.Add(conn);
            // Both the collection and the saved item get the connection's timestamp as their
            // Updated value.
            c.Updated = x.Updated = conn.Added;
            return J(s.ConnectionJson(conn), 201);
        });
        g.MapGet("/v1/item_connections/{id:int}", (HttpContext ctx, int id) =>
            Me(ctx) is var u && s.Connections.FirstOrDefault(c => c.Id == id && c.UserId == u.Sub) is { } c ? J(s.ConnectionJson(c)) : NotFound());
        g.MapDelete("/v1/item_connections/{id:int}", (HttpContext ctx, int id) =>
        {
            var u = Me(ctx);
            if (s.Connections.FirstOrDefault(c => c.Id == id && c.UserId == u.Sub) is not { } conn) return NotFound();
            s.Connections.Remove(conn);
            // Removing a link bumps the collection's Updated, but not the saved item's.
            if (Coll(u, conn.CollectionId) is { } coll) coll.Updated = DateTime.UtcNow;
            return Results.NoContent();
        });
    }

    // ---------- member recipes (UGR) ----------
    static void Ugr(RouteGroupBuilder g, RouteGroupBuilder w, Store s)
    {
        // Filters by clientId values and userId, each only when given, then orders by id.
        IEnumerable<MemberRecipe> Filter(HttpRequest r)
        {
            var ids = Ids(r);
            var userId = Q(r, "userId");
            return Ordered(s.MemberRecipes.Where(m => (ids.Length == 0 || ids.Contains(m.Id.ToString())) && (userId == null || m.UserId == userId)), r, m => m.Id);
        }
        // Merges a request body into a stored recipe. Null fields, and times that are not
        // positive, keep their old values.
        void Apply(MemberRecipe m, MemberRecipe b)
        {
            m.Title = b.Title ?? m.Title; m.Description = b.Description ?? m.Description; m.Image = b.Image ?? m.Image; m.Method = b.Method ?? m.Method;
            // Flat Ingredients take precedence over IngredientGroups. Each group becomes a headed
            // group whose lines become Ing entries, and if both are empty the old list stays.
            m.Ingredients = b.Ingredients?.Count > 0 ? b.Ingredients
                : b.IngredientGroups?.Count > 0 ? b.IngredientGroups.Select(x => new IngGroup { Heading = x.Title, Ingredients = (x.Ingredients ?? []).Select(i => new Ing { IngredientText = i }).ToList() }).ToList()
                : m.Ingredients;
            if (b.PreparationTime > 0) m.PreparationTime = b.PreparationTime;
            if (b.CookingTime > 0) m.CookingTime = b.CookingTime;
            // TotalTime is recomputed unless the body gives it. For example, prep 15 and cook 30
            // give 45, even when the body changed only one of the two.
            m.TotalTime = b.TotalTime > 0 ? b.TotalTime : m.PreparationTime + m.CookingTime;
            m.ExtraTime = b.ExtraTime ?? m.ExtraTime; m.Servings = b.Servings ?? m.Servings; m.Cuisine = b.Cuisine ?? m.Cuisine; m.SkillLevel = b.SkillLevel ?? m.SkillLevel; m.Status = b.Status ?? m.Status;
            m.Updated = DateTime.UtcNow;
        }

        g.MapGet("/v1/recipes", (HttpRequest r) => HydraPage("/v1/recipes", Filter(r), r, s.MemberJson));
        g.MapGet("/v1/recipes.json", (HttpRequest r) => J(Arr(Page(Filter(r), r).Items.Select(s.MemberJson))));
        // Writes are on the protected group, while the two listings above need no token.
        w.MapPost("/v1/recipes", async (HttpContext ctx) =>
        {
            var u = Me(ctx);
            // The body binds straight to MemberRecipe, but Apply copies only the fields it names,
            // so the id, owner, vanity refs and Created always come from the server.
            if (await Body<MemberRecipe>(ctx.Request) is not { Title.Length: > 0 } b) return Err(400, "title: This value should not be blank.");
            // Status starts as published, but Apply lets the body override it.
            var m = new MemberRecipe
            {
                Id = s.Next("ugr"), UserId = u.Sub, UserVanityRef = u.VanityId, VanityRef = Random.Shared.Next(10000000, 99999999).ToString(),
                DisplayName = u.Nickname ?? u.UserName, Status = "published", Method = new(), Ingredients = new(), Created = DateTime.UtcNow,
            };
            Apply(m, b);
            s.MemberRecipes.Add(m);
            return J(s.MemberJson(m), 201);
        });
        w.MapPut("/v1/recipes/{id:int}", async (HttpContext ctx, int id) =>
        {
            var u = Me(ctx);
            if (s.MemberRecipes.FirstOrDefault(x => x.Id == id && x.UserId == u.Sub) is not { } m) return NotFound();
            if (await Body<MemberRecipe>(ctx.Request) is not { } b) return Err(400, "Invalid body");
            Apply(m, b);
            return J(s.MemberJson(m));
        });
        // Deletion cascades to saved items that point at this recipe under the ugr-api source, to
        // their connections, and to ratings with this entity id.
        w.MapDelete("/v1/recipes/{id:int}", (HttpContext ctx, int id) =>
        {
            var u = Me(ctx);
            if (s.MemberRecipes.FirstOrDefault(x => x.Id == id && x.UserId == u.Sub) is not { } m) return NotFound();
            s.MemberRecipes.Remove(m);
            var saved = s.SavedItems.Where(x => x.Source == "ugr-api" && x.ClientId == id.ToString()).Select(x => x.Id).ToList();
            s.SavedItems.RemoveAll(x => saved.Contains(x.Id));
            s.Connections.RemoveAll(c => saved.Contains(c.SavedItemId));
            s.Ratings.RemoveAll(x => x.EntityId == id);
            return Results.NoContent();
        });
    }

    // ---------- reactions, likes, ratings ----------
    class ReactionBody { public int EntityId; public string EntityType, Source, Body, SiteId, Parent, Reaction; public int Rating; }
    /// <summary>
    /// Maps the URL segment to the stored Type; reactions has no entry, because the GET route
    /// handles it as the list of top-level items.
    /// </summary>
    static readonly Dictionary<string, string> Kinds = new() { ["comments"] = "Comment", ["questions"] = "Question", ["tips"] = "Tip", ["replies"] = "Reply" };

    static void Reactions(RouteGroupBuilder g, RouteGroupBuilder w, Store s)
    {
        // GET /api/reactions lists items with no parent, whatever their type; the other kinds
        // filter by Type. Results are newest first by default.
        g.MapGet("/api/{kind}", (HttpRequest r, string kind) =>
        {
            if (kind != "reactions" && !Kinds.ContainsKey(kind)) return NotFound();
            int? entityId = Q(r, "entityId") is string e && int.TryParse(e, out var v) ? v : null;
            // If exists[body] is present with any value other than false, only items that have
            // body text are kept.
            bool needBody = r.Query.ContainsKey("exists[body]") && Q(r, "exists[body]") != "false";
            var items = s.Reactions.Where(x => (kind == "reactions" ? x.ParentId == null : x.Type == Kinds[kind]) && (entityId == null || x.EntityId == entityId) && (!needBody || !string.IsNullOrEmpty(x.Body)));
            return HydraPage("/api/" + kind, Ordered(items, r, x => x.Id, "desc"), r, s.ReactionJson, "itemsPerPage");
        });
        w.MapPost("/api/{kind}", async (HttpContext ctx, string kind) =>
        {
            // POST accepts only the four typed kinds, not reactions.
            if (!Kinds.TryGetValue(kind, out var type)) return NotFound();
            var u = Me(ctx);
            if (await Body<ReactionBody>(ctx.Request) is not { Body.Length: > 0 } b) return Err(400, "body: This value should not be blank.");
            // A reply must name an existing parent by IRI. It inherits the parent's entity id,
            // entity type and source where the body omits them, so a reply to parent 7 on entity
            // 42 with no entityId gets 42.
            var parent = type == "Reply" ? s.Reactions.FirstOrDefault(x => x.Id == IdOf(b.Parent)) : null;
            if (type == "Reply" && parent == null) return Err(400, "parent: Item not found.");
            var now = DateTime.UtcNow;
            var x = new Reaction
            {
                Id = s.Next("reaction"), Type = type, EntityId = b.EntityId != 0 ? b.EntityId : parent?.EntityId ?? 0, EntityType = b.EntityType ?? parent?.EntityType,
                Source = b.Source ?? parent?.Source, Body = b.Body, Author = u.Sub, ParentId = parent?.Id, Created = now, Changed = now,
            };
            s.Reactions.Add(x);
            return J(s.ReactionJson(x), 201);
        });
        w.MapPost("/api/likes", async (HttpContext ctx) =>
        {
            var u = Me(ctx);
            var b = await Body<ReactionBody>(ctx.Request);
            if (s.Reactions.FirstOrDefault(x => x.Id == IdOf(b?.Reaction)) is not { } reaction) return Err(400, "reaction: Item not found.");
            // One like per user per reaction: a repeat returns the existing like with 200.
            if (s.Likes.FirstOrDefault(l => l.ReactionId == reaction.Id && l.Author == u.Sub) is { } existing) return J(s.LikeJson(existing));
            var like = new Like { Id = s.Next("like"), ReactionId = reaction.Id, EntityId = reaction.EntityId, EntityType = b.EntityType, Source = b.Source, Author = u.Sub, Created = DateTime.UtcNow };
            s.Likes.Add(like);
            return J(s.LikeJson(like), 201);
        });
        w.MapDelete("/api/likes/{id:int}", (HttpContext ctx, int id) =>
        {
            var u = Me(ctx);
            if (s.Likes.FirstOrDefault(l => l.Id == id && l.Author == u.Sub) is not { } like) return NotFound();
            s.Likes.Remove(like);
            return Results.NoContent();
        });

        g.MapGet("/api/ratings", (HttpRequest r) =>
        {
            int? entityId = Q(r, "entityId") is string e && int.TryParse(e, out var v) ? v : null;
            var author = Q(r, "author.identityId");
            return HydraPage("/api/ratings", s.Ratings.Where(x => (entityId == null || x.EntityId == entityId) && (author == null || x.Author == author)), r, s.RatingJson, "itemsPerPage");
        });
        // Shared by POST and PUT. POST (id null) upserts the caller's rating for the body's
        // entity, while PUT must find the caller's rating by id or returns 404 and keeps that
        // rating's stored entity id. A rating outside 0 to 100, or no body, gets the same 400.
        async Task<IResult> SaveRating(HttpContext ctx, int? id)
        {
            var u = Me(ctx);
            if (await Body<ReactionBody>(ctx.Request) is not { } b || b.Rating < 0 || b.Rating > 100) return Err(400, "rating: This value should be between 0 and 100.");
            var x = id != null ? s.Ratings.FirstOrDefault(k => k.Id == id && k.Author == u.Sub) : s.Ratings.FirstOrDefault(k => k.EntityId == b.EntityId && k.Author == u.Sub);
            if (id != null && x == null) return NotFound();
            var created = x == null;
            if (created) s.Ratings.Add(x = new Rating { Id = s.Next("rating"), EntityId = b.EntityId, Author = u.Sub, Created = DateTime.UtcNow });
            // SiteId falls back from the body, to the siteId query value, to the stored value.
            x.Value = b.Rating; x.SiteId = b.SiteId ?? Q(ctx.Request, "siteId") ?? x.SiteId; x.EntityType = b.EntityType ?? x.EntityType; x.Source = b.Source ?? x.Source;
            return J(s.RatingJson(x), created ? 201 : 200);
        }
        // The cast makes MapPost treat the lambda as a route handler; otherwise an HttpContext
        // lambda returning a Task binds as a RequestDelegate and its IResult is never written.
        w.MapPost("/api/ratings", (Delegate)((HttpContext ctx) => SaveRating(ctx, null)));
        w.MapPut("/api/ratings/{id:int}", (HttpContext ctx, int id) => SaveRating(ctx, id));
    }

    // ---------- cookbooks, documents, JW Player, Mailgun, images ----------
    static readonly string[] Docs = ["maintenance", "servermessage", "onboarding", "carousel"];

    static void Others(WebApplication app, Store s)
    {
        var books = app.MapGroup("").RequireHost("api.recipes.example");
        // The cookbook list is unpaged: it is always one page holding every cookbook.
        books.MapGet("/v1/cookbooks", () => J(new JsonObject
        {
            ["results"] = Arr(s.Cookbooks.Select(s.CookbookJson)),
            ["meta"] = N(new { page = 1, pageSize = s.Cookbooks.Count, pageCount = 1, resultCount = s.Cookbooks.Count }),
        }));
        // Recipe ids that do not resolve are dropped before paging. pageCount is a ceiling
        // division with a floor of 1, so 101 recipes at pageSize 50 give 3 pages and 0 recipes
        // give 1.
        books.MapGet("/v1/cookbooks/{id:int}", (HttpRequest r, int id) =>
        {
            if (s.Cookbooks.FirstOrDefault(c => c.Id == id) is not { } book) return Err(404, "Cookbook not found");
            int page = Math.Max(1, Int(r, "page", 1)), size = Math.Max(1, Int(r, "pageSize", 50));
            var recipes = book.Recipes.Select(s.Recipe).Where(x => x != null).ToList();
            return J(new JsonObject
            {
                ["data"] = Arr(recipes.Skip((page - 1) * size).Take(size).Select(s.CookbookRecipeJson)),
                ["meta"] = N(new { page, pageSize = size, pageCount = Math.Max(1, (recipes.Count + size - 1) / size), resultCount = recipes.Count }),
            });
        });

        var config = app.MapGroup("").RequireHost("config.foodhub.example");
        // GET serves any stored document name, but PUT only accepts the names in Docs.
        config.MapGet("/{name}.json", (string name) => s.Documents.TryGetValue(name, out var d) ? J(d) : NotFound());
        config.MapPut("/{name}.json", async (HttpRequest r, string name) =>
        {
            if (!Docs.Contains(name)) return NotFound();
            JsonNode doc;
            try { doc = await JsonNode.ParseAsync(r.Body); } catch (JsonException) { return Err(400, "Invalid JSON"); }
            // The new document replaces the whole previous one rather than merging with it.
            s.Documents[name] = doc;
            return J(doc.DeepClone());
        });

        // page_offset defaults to 1 and page_limit to 500, both clamped to at least 1; Store
        // builds the playlist JSON.
        app.MapGet("/v2/playlists/{id}", (HttpRequest r, string id) => s.Playlists.FirstOrDefault(p => p.Id == id) is { } p
            ? J(s.PlaylistJson(p, Math.Max(1, Int(r, "page_offset", 1)), Math.Max(1, Int(r, "page_limit", 500)))) : NotFound()).RequireHost("cdn.jwplayer.com");

        // Requires a form body with from and to. A JSON body has no form, so both count as missing
        // and it gets 400; accepted mail is only kept in Store.Mails.
        app.MapPost("/v3/{domain}/messages", async (HttpRequest r, string domain) =>
        {
            var form = r.HasFormContentType ? await r.ReadFormAsync() : null;
            string F(string k) => form?[k].FirstOrDefault();
            foreach (var k in new[] { "from", "to" }) if (string.IsNullOrEmpty(F(k))) return J(new JsonObject { ["message"] = $"'{k}' parameter is missing" }, 400);
            var mail = new Mail { Id = $"<{DateTime.UtcNow:yyyyMMddHHmmss}.{s.Next("mail")}@{domain}>", Domain = domain, From = F("from"), To = F("to"), Subject = F("subject"), Text = F("text"), Received = DateTime.UtcNow };
            s.Mails.Add(mail);
            return J(new JsonObject { ["id"] = mail.Id, ["message"] = "Queued. Thank you." });
        }).RequireHost("api.mailgun.example");

        // Any path on these hosts returns the same PNG bytes.
        app.MapGet("/{**path}", () => Results.Bytes(Png, "image/png")).RequireHost("images.recipes.example");
        app.MapGet("/images/{**path}", () => Results.Bytes(Png, "image/png")).RequireHost("www.recipes.example", "recipes.example");
    }

    // ---------- identity ----------
    class ClaimsBody { public string MemberStatus, Entitlement, Source, Registration, Name; public JsonElement Id; }

    /// <summary>
    /// Base64url without padding: the trailing equals signs are stripped, and plus and slash become
    /// minus and underscore.
    /// </summary>
    static string B64Url(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    /// <summary>
    /// 32 random bytes encode to 43 characters.
    /// </summary>
    static string Random64() => B64Url(RandomNumberGenerator.GetBytes(32));

    /// <summary>
    /// Compact JWS: the base64url header and claims joined by a dot, then an HS256 signature over
    /// those two parts using JwtKey. The token expires 3600 seconds after issue.
    /// </summary>
    static string IdToken(User u, string clientId, string nonce)
    {
        var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        var head = B64Url(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}"));
        var body = B64Url(Encoding.UTF8.GetBytes(N(new
        {
            iss = "https://identity.foodhub.example", sub = u.Sub, aud = clientId, iat = now, exp = now + 3600, nonce,
            preferred_username = u.UserName, email = u.Email, vanity_id = u.VanityId, nickname = u.Nickname,
        }).ToJsonString()));
        return $"{head}.{body}.{B64Url(HMACSHA256.HashData(JwtKey, Encoding.UTF8.GetBytes($"{head}.{body}")))}";
    }

    static IResult Tokens(Session x) => J(N(new { access_token = x.Access, id_token = x.IdToken, token_type = "Bearer", expires_in = 3600, refresh_token = x.Refresh }));

    static void Identity(RouteGroupBuilder g, RouteGroupBuilder w, Store s)
    {
        // No login step: a code is issued at once for the first active user, or for the login_hint
        // user name, which creates an inactive, unverified user if the name is unknown.
        g.MapGet("/connect/authorize", (HttpRequest r) =>
        {
            string redirect = Q(r, "redirect_uri"), clientId = Q(r, "client_id");
            if (redirect == null || clientId == null || Q(r, "response_type") != "code") return J(new JsonObject { ["error"] = "invalid_request" }, 400);
            var user = s.Users.FirstOrDefault(u => u.Active);
            if (Q(r, "login_hint") is string hint)
            {
                user = s.UserByName(hint);
                if (user == null)
                {
                    var id = s.Next("user");
                    user = new User
                    {
                        Id = id, Sub = Guid.NewGuid().ToString(), UserName = hint, Email = hint.Contains('@') ? hint : $"{hint}@example.com", Nickname = hint.Split('@')[0],
                        VanityId = (10000000 + id).ToString(), Active = false, EmailVerified = false, ActivationId = Guid.NewGuid().ToString("N"),
                    };
                    s.Users.Add(user);
                }
            }
            // The code is valid for five minutes, and the challenge method defaults to plain.
            var code = new AuthCode
            {
                Code = Random64(), Sub = user.Sub, ClientId = clientId, RedirectUri = redirect, Challenge = Q(r, "code_challenge"), Method = Q(r, "code_challenge_method") ?? "plain",
                Scope = Q(r, "scope"), Nonce = Q(r, "nonce"), Expires = DateTime.UtcNow.AddMinutes(5),
            };
            s.Codes[code.Code] = code;
            var state = Q(r, "state");
            // The separator depends on whether the redirect already has a query, and state is
            // echoed only when it was given.
            return Results.Redirect($"{redirect}{(redirect.Contains('?') ? '&' : '?')}code={Uri.EscapeDataString(code.Code)}{(state == null ? "" : "&state=" + Uri.EscapeDataString(state))}");
        });
        g.MapPost("/connect/token", async (HttpRequest r) =>
        {
            var f = r.HasFormContentType ? await r.ReadFormAsync() : null;
            string F(string k) => f?[k].FirstOrDefault();
            var invalid = J(new JsonObject { ["error"] = "invalid_grant" }, 400);
            // Refresh replaces only the access token and extends it by an hour, keeping the
            // refresh and id tokens. The old access token stops working, and an expired session
            // can still be refreshed as long as it is not revoked.
            if (F("grant_type") == "refresh_token")
            {
                if (s.Sessions.FirstOrDefault(x => x.Refresh == F("refresh_token") && !x.Revoked) is not { } old) return invalid;
                old.Access = Random64(); old.Expires = DateTime.UtcNow.AddHours(1);
                return Tokens(old);
            }
            if (F("grant_type") != "authorization_code") return J(new JsonObject { ["error"] = "unsupported_grant_type" }, 400);
            // Codes are single-use: Remove takes a code out even when it then turns out to be
            // expired.
            if (F("code") is not { } c || !s.Codes.Remove(c, out var code) || code.Expires < DateTime.UtcNow) return invalid;
            // client_id and redirect_uri may be omitted, but if they are sent they must match the
            // authorize request.
            if ((F("client_id") ?? code.ClientId) != code.ClientId || (F("redirect_uri") ?? code.RedirectUri) != code.RedirectUri) return invalid;
            // S256 compares the base64url SHA-256 of the verifier, and any other method compares
            // the verifier itself. If authorize had no challenge, no verifier is checked.
            if (code.Challenge != null)
            {
                var verifier = F("code_verifier") ?? "";
                var expected = code.Method == "S256" ? B64Url(SHA256.HashData(Encoding.ASCII.GetBytes(verifier))) : verifier;
                if (expected != code.Challenge) return invalid;
            }
            var user = s.UserBySub(code.Sub);
            var session = new Session { Access = Random64(), Refresh = Random64(), IdToken = IdToken(user, code.ClientId, code.Nonce), Sub = user.Sub, ClientId = code.ClientId, Expires = DateTime.UtcNow.AddHours(1) };
            s.Sessions.Add(session);
            return Tokens(session);
        });
        w.MapGet("/connect/userinfo", (HttpContext ctx) =>
        {
            var u = Me(ctx);
            return J(N(new { sub = u.Sub, preferred_username = u.UserName, email = u.Email, email_verified = u.EmailVerified, vanity_id = u.VanityId, nickname = u.Nickname }));
        });
        g.MapGet("/connect/endsession", (HttpRequest r) =>
        {
            // Every session whose id token equals the hint is revoked, after which it fails both
            // Auth and refresh.
            foreach (var x in s.Sessions.Where(x => x.IdToken == Q(r, "id_token_hint"))) x.Revoked = true;
            var back = Q(r, "post_logout_redirect_uri");
            var state = Q(r, "state");
            return back == null ? Results.Text("Signed out") : Results.Redirect(back + (state == null ? "" : (back.Contains('?') ? "&" : "?") + "state=" + Uri.EscapeDataString(state)));
        });
        w.MapGet("/api/users/me/settings", (HttpContext ctx) => J(N(Me(ctx).Settings)));
        w.MapPut("/api/users/me/claims", async (HttpContext ctx) =>
        {
            var u = Me(ctx);
            if (await Body<ClaimsBody>(ctx.Request) is not { } b) return Err(400, "Invalid body");
            // Only these four claims are written; null ones leave the existing setting untouched.
            foreach (var (k, v) in new[] { ("memberStatus", b.MemberStatus), ("entitlement", b.Entitlement), ("source", b.Source), ("registration", b.Registration) })
                if (v != null) u.Settings[k] = v;
            return J(N(u.Settings));
        });
        g.MapPost("/api/users/password-reset", async (HttpRequest r) =>
        {
            // A missing name and an unknown name both give 404. A known user's name is only
            // recorded in PasswordResets.
            if (await Body<ClaimsBody>(r) is not { Name.Length: > 0 } b || s.UserByName(b.Name) is not { } u) return Err(404, "User not found");
            s.PasswordResets.Add(u.UserName);
            return J(new JsonObject { ["message"] = "Password reset email sent" });
        });
        g.MapPost("/api/users/activate", async (HttpRequest r) =>
        {
            var b = await Body<ClaimsBody>(r);
            // The id may arrive as a JSON string or number; any other kind, or no body at all,
            // counts as missing.
            var id = b?.Id.ValueKind is JsonValueKind.String or JsonValueKind.Number ? b.Id.ToString() : null;
            if (id == null || s.Users.FirstOrDefault(u => u.ActivationId == id && !u.Active) is not { } user) return Err(404, "Activation not found");
            // Activation works once: clearing ActivationId and requiring an inactive user means a
            // second call gets 404.
            user.Active = user.EmailVerified = true; user.ActivationId = null;
            return J(new JsonObject { ["message"] = "Account activated", ["sub"] = user.Sub });
        });
    }
}
