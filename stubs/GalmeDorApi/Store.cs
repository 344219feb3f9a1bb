// Stands in for GalmeDor's product servers: the in-memory store behind every route of ApiServer (loaded from
// data/seed.json) and the JSON views the app's DTOs read.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GalmeDorApi;

public class User { public int Id; public string Sub, UserName, Email, VanityId, Nickname, ActivationId; public bool EmailVerified = true, Active = true; public Dictionary<string, string> Settings = new(); }
public class Ing { public string QuantityText, IngredientText, Note; }
public class IngGroup { public string Heading; public List<Ing> Ingredients = new(); }
public class BasicGroup { public string Title; public List<string> Ingredients; }
public class Recipe { public int Id; public string Slug, Title, Desc, Cat, Cuisine, Skill, Author, Freeze, Card; public DateTime Updated; public string[] Cats = [], Diets = [], Meal = [], Occ = [], Tags = []; public int[] Prep = [0, 0], Cook = [0, 0], Rec = []; public double[] Nut = []; public int Serves; public List<IngGroup> Ing = new(); public List<string> Method = new(); public int Total => Prep[^1] + Cook[^1]; }
public class EditorialList { public int Id; public string Kind, Slug, Title, Desc, Cat; public string[] Cats = [], Tags = []; public int[] Items, Children = []; public DateTime Updated; }
public class Cookbook { public int Id; public string Title, Slug; public int[] Recipes = []; }
public class Img { public string Url; }
public class Serv { public string DisplayText; public int Min, Max; }
public class MemberRecipe { public int Id; public string UserId, VanityRef, UserVanityRef, Title, Description, ExtraTime, Cuisine, SkillLevel, Status, DisplayName; public Img Image; public List<IngGroup> Ingredients; public List<BasicGroup> IngredientGroups; public List<string> Method; public int PreparationTime, CookingTime, TotalTime; public Serv Servings; public DateTime Created, Updated; }
public class Media { public string Id, Title, Description, Tags; public int Duration, Pubdate; }
public class Playlist { public string Id, Title, Description; public List<Media> Media = new(); }
public class UserCollection { public int Id; public string UserId, UserVanityRef, Client, Title, Description, VanityRef; public DateTime Created, Updated; }
public class SavedItem { public int Id; public string UserId, UserVanityRef, Entity, Client, ClientId, Source; public DateTime Created, Updated; }
public class ItemConnection { public int Id, CollectionId, SavedItemId; public string UserId; public DateTime Added; }
public class Reaction { public int Id, EntityId; public int? ParentId; public string Type, EntityType, Source, Body, Author; public DateTime Created, Changed; }
public class Like { public int Id, ReactionId, EntityId; public string EntityType, Source, Author; public DateTime Created; }
public class Rating { public int Id, EntityId, Value; public string SiteId, EntityType, Source, Author; public DateTime Created; }
public class Mail { public string Id, Domain, From, To, Subject, Text; public DateTime Received; }
public class AuthCode { public string Code, Sub, ClientId, RedirectUri, Challenge, Method, Scope, Nonce; public DateTime Expires; }
public class Session { public string Access, Refresh, IdToken, Sub, ClientId; public DateTime Expires; public bool Revoked; }

/// <summary>
/// All state stays in process memory, filled once from data/seed.json by Load; nothing is written
/// back, so every user, collection, reaction, rating or session created through the routes is lost
/// when the process stops, unlike a real server's persistent storage.
/// </summary>
public class Store
{
    public static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web) { IncludeFields = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    public List<User> Users = new();
    public List<Recipe> Recipes = new();
    public List<EditorialList> Lists = new();
    public List<Cookbook> Cookbooks = new();
    public List<MemberRecipe> MemberRecipes = new();
    public List<Playlist> Playlists = new();
    public Dictionary<string, JsonNode> Documents = new();   // maintenance, servermessage, onboarding, carousel
    public List<UserCollection> Collections = new();
    public List<SavedItem> SavedItems = new();
    public List<ItemConnection> Connections = new();
    public List<Reaction> Reactions = new();
    public List<Like> Likes = new();
    public List<Rating> Ratings = new();
    public List<Mail> Mails = new();
    public List<string> PasswordResets = new();
    public Dictionary<string, AuthCode> Codes = new();
    public List<Session> Sessions = new();
    public Dictionary<string, int> Seq = new();

    public static Store Load(string dataDir)
    {
        var s = JsonSerializer.Deserialize<Store>(File.ReadAllText(Path.Combine(dataDir, "seed.json")), Json);
        s.Seq["user"] = s.Users.Max(u => u.Id);
        s.Seq["ugr"] = Math.Max(500, s.MemberRecipes.Select(m => m.Id).DefaultIfEmpty().Max());
        s.Seq["reaction"] = s.Reactions.Select(r => r.Id).DefaultIfEmpty().Max();
        s.Seq["like"] = s.Likes.Select(r => r.Id).DefaultIfEmpty().Max();
        s.Seq["rating"] = s.Ratings.Select(r => r.Id).DefaultIfEmpty().Max();
        return s;
    }

    public int Next(string kind) => Seq[kind] = Seq.GetValueOrDefault(kind) + 1;
    public User UserBySub(string sub) => Users.FirstOrDefault(u => u.Sub == sub);
    public User UserByName(string name) => Users.FirstOrDefault(u => string.Equals(u.UserName, name, StringComparison.OrdinalIgnoreCase) || string.Equals(u.Email, name, StringComparison.OrdinalIgnoreCase));
    public Recipe Recipe(int id) => Recipes.FirstOrDefault(r => r.Id == id);

    // ---------- helpers ----------
    public static JsonNode N(object o) => JsonSerializer.SerializeToNode(o, Json);
    public static JsonArray Arr(IEnumerable<JsonNode> items) => new(items.ToArray());
    public static string Display(string slug) => string.IsNullOrEmpty(slug) ? slug : char.ToUpper(slug[0]) + slug[1..];
    public static string SlugOf(string text) => text?.ToLowerInvariant().Replace(' ', '-');
    static JsonArray Terms(IEnumerable<string> slugs, string taxonomy) => Arr(slugs.Select(x => N(new { slug = x, display = Display(x), taxonomy })));
    /// <summary>
    /// Every image URL this builds is on the reserved .example domain, so the app gets an address
    /// for each picture but it never resolves to a real image.
    /// </summary>
    static string Image(string kind, string slug, bool thumb = false) => $"https://images.recipes.example/{kind}/{slug}{(thumb ? "-thumb" : "")}.jpg";
    public static string Minutes(int m) => $"{m} minutes";
    public static string TimeBucket(int m) => m < 30 ? "under-30" : m <= 60 ? "30-60" : "over-60";
    public static readonly Dictionary<string, string> BucketNames = new() { ["under-30"] = "Under 30 minutes", ["30-60"] = "30 to 60 minutes", ["over-60"] = "Over 60 minutes" };

    public (double Avg, int Count) Agg(int entityId)
    {
        var r = Ratings.Where(x => x.EntityId == entityId).ToList();
        return (r.Count == 0 ? 0 : r.Average(x => x.Value), r.Count);
    }

    JsonNode UserRatings(int id)
    {
        var (avg, count) = Agg(id);
        var stars = Math.Round(avg / 20, 2);
        return N(new { score = stars, count, starRatingAverage = stars, starRatingCount = count });
    }

    public JsonObject Author(string sub)
    {
        var u = UserBySub(sub);
        return new JsonObject { ["id"] = u?.Id ?? 0, ["identityId"] = sub, ["displayName"] = u?.Nickname ?? u?.UserName, ["name"] = u?.UserName, ["slug"] = u?.VanityId };
    }

    // ---------- content ----------
    static readonly string[] NutLabels = ["kcal", "fat", "saturates", "carbs", "sugars", "fibre", "protein", "salt"];

    public JsonObject ContentRecipe(Recipe r) => new()
    {
        ["@id"] = $"/v1/recipes/{r.Id}", ["@type"] = "Recipe", ["id"] = r.Id, ["clientId"] = r.Id.ToString(), ["slug"] = r.Slug, ["title"] = r.Title,
        ["url"] = $"https://www.recipes.example/recipes/{r.Slug}", ["updated"] = r.Updated,
        ["description"] = N(new[] { new { id = 1, data = new { value = $"<p>{r.Desc}</p>" } } }),
        ["headlineImages"] = N(new { hero = new { url = Image("recipes", r.Slug) }, thumbnail = new { url = Image("recipes", r.Slug, true) } }),
        ["primaryCategory"] = N(new { slug = r.Cat, display = Display(r.Cat), taxonomy = "category", primary = true }),
        ["categories"] = Terms(r.Cats, "category"), ["diets"] = Terms(r.Diets, "diet"), ["mealTypes"] = Terms(r.Meal, "meal-type"),
        ["occasions"] = Terms(r.Occ, "occasion"), ["tags"] = Terms(r.Tags, "tag"),
        ["cuisines"] = Arr(new[] { N(new { display = Display(r.Cuisine), taxonomy = "cuisine" }) }),
        ["skillLevel"] = Arr(new[] { N(new { display = r.Skill, taxonomy = "skill-level" }) }),
        ["time"] = N(new { preparationMin = r.Prep[0], preparationMax = r.Prep[^1], cookingMin = r.Cook[0], cookingMax = r.Cook[^1], total = r.Total }),
        ["servings"] = N(new { displayText = $"Serves {r.Serves}", min = r.Serves, max = r.Serves }),
        ["freezableLabel"] = r.Freeze,
        ["ingredients"] = N(r.Ing.Select(g => new { heading = g.Heading, ingredients = g.Ingredients.Select(i => new { quantityText = i.QuantityText, ingredientText = i.IngredientText, note = i.Note }) })),
        ["method"] = Arr(r.Method.Select((m, i) => N(new { id = i + 1, type = "step", content = new[] { new { id = i + 1, data = new { value = $"<p>{m}</p>" } } } }))),
        ["nutrition"] = new JsonObject { ["label"] = "Per serving", ["data"] = Arr(r.Nut.Select((v, i) => N(new { label = NutLabels[i], value = v, unit = i == 0 ? "kcal" : "g", high = false, low = false }))) },
        ["recommended"] = N(new { heading = "Goes well with", recipes = r.Rec.Select(x => x.ToString()) }),
        ["author"] = N(new { displayName = r.Author, slug = SlugOf(r.Author) }),
        ["userRatings"] = UserRatings(r.Id),
        ["card"] = string.IsNullOrEmpty(r.Card) ? null : N(new { label = r.Card }),
    };

    public int[] ListRecipes(EditorialList l) => l.Items ?? Recipes.Where(r => r.Cats.Contains(l.Slug)).Select(r => r.Id).ToArray();

    public JsonObject ListJson(EditorialList l)
    {
        var items = ListRecipes(l);
        return new JsonObject
        {
            ["@id"] = $"/v1/editorial_lists/{l.Id}", ["@type"] = "EditorialList", ["id"] = l.Id, ["clientId"] = l.Id.ToString(), ["slug"] = l.Slug, ["title"] = l.Title,
            ["itemDescription"] = l.Desc, ["url"] = $"https://www.recipes.example/recipes/{l.Cat}/{l.Slug}", ["updated"] = l.Updated,
            ["headlineImages"] = N(new { hero = new { url = Image(l.Kind, l.Slug) }, thumbnail = new { url = Image(l.Kind, l.Slug, true) } }),
            ["primaryCategory"] = N(new { slug = l.Cat, display = Display(l.Cat), taxonomy = "category", primary = true }),
            ["categories"] = Terms(l.Cats, "category"), ["tags"] = Terms(l.Tags, "tag"),
            ["listItems"] = Arr(items.Select(id => N(new { source = "content-api", client = "bbcsyberel", entity = "recipe", clientId = id.ToString() }))),
            ["itemCount"] = items.Length,
            ["editorialLists"] = Arr(l.Children.Select(c => Lists.FirstOrDefault(x => x.Id == c)).Where(x => x != null).Select(ListJson)),
        };
    }

    // ---------- search ----------
    public record Doc(JsonObject Item, string Text, Dictionary<string, List<(string Key, string Name)>> Facets);

    public Doc SearchRecipe(Recipe r)
    {
        var (avg, count) = Agg(r.Id);
        var item = new JsonObject
        {
            ["id"] = r.Id, ["type"] = "sxs-recipe", ["title"] = r.Title, ["description"] = r.Desc, ["url"] = $"https://www.recipes.example/recipes/{r.Slug}",
            ["image"] = N(new { src = Image("recipes", r.Slug), url = Image("recipes", r.Slug) }), ["servings"] = $"Serves {r.Serves}", ["totalTime"] = Minutes(r.Total),
            ["taxonomies"] = N(new Dictionary<string, object>
            {
                ["cuisine"] = new[] { new { slug = r.Cuisine, name = Display(r.Cuisine) } }, ["difficulty"] = new[] { new { slug = SlugOf(r.Skill), name = r.Skill } },
                ["total-time"] = new[] { new { slug = TimeBucket(r.Total), name = Minutes(r.Total) } }, ["post_tag"] = r.Tags.Select(t => new { slug = t, name = Display(t) }),
            }),
            ["publishDate"] = r.Updated, ["isPremium"] = r.Cat == "premium", ["author"] = N(new { displayName = r.Author }),
            ["userRatings"] = N(new { starRatingAverage = Math.Round(avg / 20, 2), starRatingCount = count }),
            ["categories"] = Terms(r.Cats, "category"),
        };
        var text = string.Join(" ", new[] { r.Title, r.Desc, r.Cuisine, string.Join(" ", r.Tags), string.Join(" ", r.Diets), string.Join(" ", r.Ing.SelectMany(g => g.Ingredients).Select(i => i.IngredientText)) });
        return new Doc(item, text, new()
        {
            ["diet"] = r.Diets.Select(d => (d, Display(d))).ToList(), ["meal-type"] = r.Meal.Select(d => (d, Display(d))).ToList(),
            ["cuisine"] = [(r.Cuisine, Display(r.Cuisine))], ["difficulty"] = [(SlugOf(r.Skill), r.Skill)], ["total-time"] = [(TimeBucket(r.Total), BucketNames[TimeBucket(r.Total)])],
        });
    }

    public Doc SearchMember(MemberRecipe m)
    {
        var (avg, count) = Agg(m.Id);
        var item = new JsonObject
        {
            ["id"] = m.Id, ["type"] = "member-recipe", ["title"] = m.Title, ["description"] = m.Description, ["url"] = $"https://www.recipes.example/user/{m.UserVanityRef}/recipe/{m.VanityRef}",
            ["image"] = m.Image?.Url == null ? null : N(new { src = m.Image.Url, url = m.Image.Url }), ["totalTime"] = Minutes(m.TotalTime),
            ["taxonomies"] = N(new Dictionary<string, object> { ["difficulty"] = new[] { new { slug = SlugOf(m.SkillLevel), name = m.SkillLevel } }, ["total-time"] = new[] { new { slug = TimeBucket(m.TotalTime), name = Minutes(m.TotalTime) } } }),
            ["publishDate"] = m.Created, ["author"] = N(new { displayName = m.DisplayName }),
            ["userRatings"] = N(new { starRatingAverage = Math.Round(avg / 20, 2), starRatingCount = count }),
        };
        var text = string.Join(" ", new[] { m.Title, m.Description, string.Join(" ", (m.Ingredients ?? new()).SelectMany(g => g.Ingredients).Select(i => i.IngredientText)) });
        return new Doc(item, text, new() { ["difficulty"] = m.SkillLevel == null ? [] : [(SlugOf(m.SkillLevel), m.SkillLevel)], ["total-time"] = [(TimeBucket(m.TotalTime), BucketNames[TimeBucket(m.TotalTime)])] });
    }

    public Doc SearchList(EditorialList l)
    {
        var item = new JsonObject
        {
            ["id"] = l.Id, ["type"] = "recipe-collection", ["title"] = l.Title, ["description"] = l.Desc, ["url"] = $"https://www.recipes.example/recipes/{l.Cat}/{l.Slug}",
            ["image"] = N(new { src = Image(l.Kind, l.Slug), url = Image(l.Kind, l.Slug) }), ["publishDate"] = l.Updated, ["categories"] = Terms(l.Cats, "category"),
        };
        return new Doc(item, $"{l.Title} {l.Desc} {string.Join(" ", l.Tags)}", new() { ["category"] = l.Cats.Select(c => (c, Display(c))).ToList() });
    }

    // ---------- member recipes ----------
    public JsonObject MemberJson(MemberRecipe m)
    {
        var (avg, count) = Agg(m.Id);
        var o = (JsonObject)N(new
        {
            id = m.Id, clientId = m.Id.ToString(), userId = m.UserId, vanityRef = m.VanityRef, userVanityRef = m.UserVanityRef, title = m.Title, description = m.Description,
            image = m.Image, ingredients = m.Ingredients ?? new(), method = m.Method ?? new(), preparationTime = m.PreparationTime, cookingTime = m.CookingTime, totalTime = m.TotalTime,
            extraTime = m.ExtraTime, servings = m.Servings, cuisine = m.Cuisine, skillLevel = m.SkillLevel, status = m.Status,
            userRating = count == 0 ? (int?)null : (int)Math.Round(avg), numberOfRatings = count,
            preparationTimeInMinutes = m.PreparationTime, cookingTimeInMinutes = m.CookingTime, totalTimeInMinutes = m.TotalTime, displayName = m.DisplayName, created = m.Created, updated = m.Updated,
        });
        o.Insert(0, "@id", $"/v1/recipes/{m.Id}");
        o.Insert(1, "@type", "Recipe");
        return o;
    }

    // ---------- collections ----------
    public JsonObject CollectionJson(UserCollection c)
    {
        var latest = Connections.Where(x => x.CollectionId == c.Id).OrderByDescending(x => x.Id).Select(x => SavedItems.FirstOrDefault(s => s.Id == x.SavedItemId)).FirstOrDefault();
        return new JsonObject
        {
            ["@id"] = $"/v1/collections/{c.Id}", ["@type"] = "Collection", ["id"] = c.Id, ["client"] = c.Client, ["title"] = c.Title, ["description"] = c.Description,
            ["image"] = latest == null ? null : N(new { url = ImageOf(latest) }), ["userId"] = c.UserId, ["userVanityRef"] = c.UserVanityRef, ["vanityRef"] = c.VanityRef,
            ["savedItemCount"] = Connections.Count(x => x.CollectionId == c.Id), ["created"] = c.Created, ["updated"] = c.Updated,
        };
    }

    string ImageOf(SavedItem s) => s.Source == "ugr-api"
        ? MemberRecipes.FirstOrDefault(m => m.Id.ToString() == s.ClientId)?.Image?.Url
        : Recipes.FirstOrDefault(r => r.Id.ToString() == s.ClientId) is { } r ? Image("recipes", r.Slug) : null;

    public JsonObject ConnectionJson(ItemConnection c) => new()
    {
        ["@id"] = $"/v1/item_connections/{c.Id}", ["@type"] = "ItemConnection", ["id"] = c.Id, ["collection"] = $"/v1/collections/{c.CollectionId}",
        ["savedItem"] = $"/v1/saved_items/{c.SavedItemId}", ["userId"] = c.UserId, ["userVanityRef"] = UserBySub(c.UserId)?.VanityId, ["added"] = c.Added,
    };

    public JsonObject SavedItemJson(SavedItem s)
    {
        var conns = Connections.Where(c => c.SavedItemId == s.Id).ToList();
        return new JsonObject
        {
            ["@id"] = $"/v1/saved_items/{s.Id}", ["@type"] = "SavedItem", ["id"] = s.Id, ["entity"] = s.Entity, ["client"] = s.Client, ["clientId"] = s.ClientId, ["source"] = s.Source,
            ["userId"] = s.UserId, ["userVanityRef"] = s.UserVanityRef, ["collections"] = Arr(conns.Select(c => (JsonNode)$"/v1/collections/{c.CollectionId}")),
            ["itemConnections"] = Arr(conns.Select(ConnectionJson)), ["created"] = s.Created, ["updated"] = s.Updated,
        };
    }

    // ---------- reactions ----------
    public static string Iri(Reaction r) => $"/api/{(r.Type == "Reply" ? "replies" : r.Type.ToLowerInvariant() + "s")}/{r.Id}";

    public JsonObject LikeJson(Like l) => new()
    {
        ["@id"] = $"/api/likes/{l.Id}", ["@type"] = "Like", ["id"] = l.Id, ["author"] = Author(l.Author), ["created"] = l.Created,
        ["reaction"] = Reactions.FirstOrDefault(r => r.Id == l.ReactionId) is { } r ? Iri(r) : null,
    };

    public JsonObject ReactionJson(Reaction r)
    {
        var likes = Likes.Where(l => l.ReactionId == r.Id).ToList();
        return new JsonObject
        {
            ["@id"] = Iri(r), ["@type"] = r.Type, ["id"] = r.Id, ["entityId"] = r.EntityId, ["entityType"] = r.EntityType, ["source"] = r.Source, ["body"] = r.Body,
            ["created"] = r.Created, ["changed"] = r.Changed, ["author"] = Author(r.Author), ["likes"] = Arr(likes.Select(LikeJson)), ["likesCount"] = likes.Count,
            ["replies"] = Arr(Reactions.Where(x => x.ParentId == r.Id).OrderBy(x => x.Id).Select(ReactionJson)), ["publishStatus"] = 1,
        };
    }

    public JsonObject RatingJson(Rating r) => new()
    {
        ["@id"] = $"/api/ratings/{r.Id}", ["@type"] = "Rating", ["id"] = r.Id, ["siteId"] = r.SiteId, ["entityId"] = r.EntityId, ["entityType"] = r.EntityType, ["source"] = r.Source,
        ["rating"] = r.Value, ["created"] = r.Created, ["author"] = Author(r.Author), ["body"] = null, ["replies"] = new JsonArray(), ["likes"] = new JsonArray(), ["likesCount"] = 0,
    };

    // ---------- legacy cookbooks ----------
    public JsonObject CookbookRecipeJson(Recipe r)
    {
        var (avg, count) = Agg(r.Id);
        return (JsonObject)N(new
        {
            id = r.Id, title = r.Title, description = r.Desc, url = $"https://www.recipes.example/recipes/{r.Slug}", type = "recipe",
            image = new { url = Image("recipes", r.Slug), alt = r.Title, title = r.Title, width = 1280, height = 853, mimeType = "image/jpeg" },
            times = new { minCookingTime = r.Cook[0], maxCookingTime = r.Cook[^1], minPrepTime = r.Prep[0], maxPrepTime = r.Prep[^1], totalTimeSeconds = r.Total * 60, totalTimeText = Minutes(r.Total) },
            ratings = new { total = count, stars = (int)Math.Round(avg / 20), average = Math.Round(avg / 20, 2) },
        });
    }

    public JsonObject CookbookJson(Cookbook c) => (JsonObject)N(new { id = c.Id, title = c.Title, image = Image("cookbooks", c.Slug), recipeCount = c.Recipes.Length });

    // ---------- JW Player ----------
    public JsonObject PlaylistJson(Playlist p, int offset, int limit)
    {
        var link = $"https://cdn.jwplayer.com/v2/playlists/{p.Id}?page_offset={{0}}&page_limit={limit}";
        return new JsonObject
        {
            ["title"] = p.Title, ["description"] = p.Description, ["kind"] = "Playlist", ["feedid"] = p.Id,
            ["links"] = N(new { first = string.Format(link, 1), last = string.Format(link, Math.Max(0, p.Media.Count - 1) / limit * limit + 1) }),
            ["playlist"] = Arr(p.Media.Skip(offset - 1).Take(limit).Select(m => N(new
            {
                title = m.Title, mediaid = m.Id, link = $"https://cdn.jwplayer.com/previews/{m.Id}", image = $"https://images.recipes.example/videos/{m.Id}.jpg",
                duration = m.Duration, pubdate = m.Pubdate, feedid = p.Id, description = m.Description, tags = m.Tags,
                sources = new object[]
                {
                    new { file = $"https://cdn.jwplayer.com/manifests/{m.Id}.m3u8", type = "application/vnd.apple.mpegurl" },
                    new { file = $"https://cdn.jwplayer.com/videos/{m.Id}-360p.mp4", type = "video/mp4", label = "360p", width = 640, height = 360 },
                    new { file = $"https://cdn.jwplayer.com/videos/{m.Id}-720p.mp4", type = "video/mp4", label = "720p", width = 1280, height = 720 },
                },
            }))),
        };
    }
}
