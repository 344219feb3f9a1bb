/*
 * Converts service DTOs into the app's model interfaces and back, covering recipes, collections,
 * categories, member recipes, search hits, facets, reactions and video media. Each mapper builds a
 * new object in an initializer inside a try/catch. On any exception, every mapper except the
 * reaction-collection one returns null instead of throwing. Composite mappers call the smaller
 * ones and usually filter out nulls, so a bad child item is dropped rather than failing its
 * parent. Private helpers turn HTML, minute counts, servings, step numbers and reaction types into
 * display text. The outgoing DTOs take user ids from Settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.NewModels;
using GalmeDor.Contracts.NewModels.JWPlayer;
using GalmeDor.Helper;
using GalmeDor.Models;
using GalmeDor.NewModels;
using GalmeDor.NewModels.DTO;

namespace GalmeDor.Models.DTO
{
	/// <summary>
	/// Holds only stateless extension methods. Callers chain them, for example editorial list to
	/// category to collections to summaries, and each mapper catches its own exceptions, so a
	/// failure deep in a nested mapping shows up as a missing or null element rather than an
	/// exception.
	/// </summary>
	public static class MappingExtentions
	{
		// ------------------ Recipe Category ------------------

		public static ICookbook ToCookbook(this EditorialList dto)
		{
			// Any level of the hero image may be absent, giving a null Image. RecipeCount counts
			// the list items and is 0 when the list is null.
			return new Cookbook
			{
				Id = dto.Id,
				Image = dto.HeadlineImages?.Hero?.Url,
				RecipeCount = dto.ListItems?.Count() ?? 0,
				Title = dto.Title.ToPlainText()
			};
		}

		public static ICookbook ToCookbook(this CookbookListItem dto)
		{
			// The single image URL fills all three image fields, and the plain-text title fills
			// both Title and Name.
			return new Cookbook
			{
				Id = dto.id,
				Title = dto.title.ToPlainText(),
				Name = dto.title.ToPlainText(),
				Image = dto.image,
				ImageUrl = dto.image,
				ThumbnailImageUrl = dto.image,
				RecipeCount = dto.recipeCount
			};
		}

		public static ICookbookCollection ToCookbookCollection(this EditorialList dto)
		{
			// TotalResults is the number of list items actually present, not the list's ItemCount.
			return new Models.CookbookCollection
			{
				Name = dto.Title.ToPlainText(),
				ImageUrl = dto.HeadlineImages?.Hero?.Url,
				TotalResults = dto.ListItems?.Count() ?? 0
			};
		}
		public static IRecipeCollection ToRecipeCollection(this EditorialList dto)
		{
			// Int32.Parse throws on a null or non-numeric ClientId, and the catch turns that into
			// a null collection, e.g. ClientId "abc" gives null.
			try
			{
				// Items are not filtered after ToRecipeSummary, so an item whose ClientId doesn't
				// parse stays as a null entry. RecipeCountSummary falls back to the item count
				// only when ItemCount is 0: ItemCount 0 with 12 items gives 12, while ItemCount 30
				// gives 30.
				return new RecipeCollection
				{
					Id = Int32.Parse(dto.ClientId),
					Recipes = dto.ListItems?
                        .Select(item => item.ToRecipeSummary())
                        .ToList() ?? new List<IRecipeSummary>(),
					Name = dto.Title.ToPlainText(),
					Description = dto.ItemDescription.ToPlainText(),
					ImageUrl = dto.HeadlineImages?.Hero?.Url,
					ThumbnailImageUrl = dto.HeadlineImages?.Thumbnail?.Url,
					RecipeCountSummary = dto.ItemCount == 0 ?  dto.ListItems?.Count ?? 0 : dto.ItemCount,
					WebsiteUrl = SharingUrlBuilder.Create(dto),
					Tags = dto.Tags?.Select(o => o.Slug).ToList() ?? new List<string>(),
					Categories = dto.Categories?.Select(o => o.Slug).ToList() ?? new List<string>(),
					PrimaryCategory = dto.PrimaryCategory?.Slug
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IRecipeCategory ToRecipeCategory(this EditorialList dto)
		{
			try
			{
				var category = new RecipeCategory
				{
					Id = dto.Id,
					ClientId = dto.ClientId,
					Name = dto.Title.ToPlainText(),
					Description = dto.ItemDescription.ToPlainText(),
					WebsiteUrl = SharingUrlBuilder.Create(dto),
					ImageUrl = dto.HeadlineImages?.Hero?.Url,
					ThumbnailImageUrl = dto.HeadlineImages?.Thumbnail?.Url,
                    Collections = new List<IRecipeCollection>()
				};

				// The same list also becomes the category's only collection. If that mapping
				// fails, for example on an unparseable ClientId, the category is still returned
				// with an empty Collections list, because the category fields above never parse
				// the ClientId.
				var collection = dto.ToRecipeCollection();
				if (collection != null)
				{
					category.Collections.Add(collection);
				}

				return category;
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IRecipeCategory ToRecipeCategory(this EditorialListCollection dto)
		{
			// Only the first editorial list is used. A null or empty EditorialLists returns null
			// before any mapping.
			var mainEditorialList = dto.EditorialLists?.FirstOrDefault();
			if(mainEditorialList == null)
			{
				return null;
			}
			try
			{
				// Tags hold the main list's slug as the only tag, or nothing when the slug is
				// empty.
				var category = new RecipeCategory
				{
					Id = mainEditorialList.Id,
					ClientId = mainEditorialList.ClientId,
					Name = mainEditorialList.Title.ToPlainText(),
					Description = mainEditorialList.ItemDescription.ToPlainText(),
					WebsiteUrl = SharingUrlBuilder.Create(mainEditorialList),
					ImageUrl = mainEditorialList.HeadlineImages?.Hero?.Url,
					ThumbnailImageUrl = mainEditorialList.HeadlineImages?.Thumbnail?.Url,
					Collections = new List<IRecipeCollection>(),
					Tags = string.IsNullOrEmpty(mainEditorialList.Slug) ? new List<string>() : new List<string> { mainEditorialList.Slug}
				};

				// Each nested list becomes one collection, and lists that fail to map are skipped.
				// A null nested EditorialLists throws here, and the catch then returns null for
				// the whole category.
				foreach(var list in mainEditorialList.EditorialLists)
				{
					var collection = list.ToRecipeCollection();
					if(collection != null)
					{
						category.Collections.Add(collection);
					}
				}

				return category;
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IRecipeSummary ToRecipeSummary(this ListItem dto)
		{
			try
			{
				// Only Id is set, from the parsed ClientId; a non-numeric ClientId gives null.
				return new RecipeSummary
				{
                    Id = Int32.Parse(dto.ClientId),
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IRecipeSummary ToRecipeSummary(this RecipeListItem dto)
		{
			try
			{
				// The description is HTML-decoded before tags are stripped, so encoded markup such
				// as "&lt;p&gt;" becomes a real tag and is removed. Rating rounds the average,
				// e.g. 4.6 gives 5, and missing ratings give 0. Difficulty takes the name of the
				// first skill level.
				return new RecipeSummary
				{
					Id = dto.id,
					Name = dto.title.ToPlainText(),
					Description = WebUtility.HtmlDecode(dto.description ?? string.Empty).ToPlainText(),
					WebsiteUrl = dto.url,
					ImageUrl = dto.image?.url,
					ThumbnailImageUrl = dto.image?.url,
					Rating = (int)Math.Round(dto.ratings?.average ?? 0),
					RatingCount = dto.ratings?.total ?? 0,
					TotalTime = dto.times?.totalTimeText ?? string.Empty,
					Difficulty = dto.meta?.skillLevel?.FirstOrDefault()?.name ?? string.Empty
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		// ------------------ Recipe Summary ---------------------

		public static IRecipeSummary ToRecipeSummary(this NewModels.DTO.Recipe dto, SavedItem savedItem = null)
		{
			// The optional savedItem supplies the date the recipe was saved; without it,
			// SavedRecipeAdded is the current UTC time at mapping.
			try
			{
				// The description uses only the first description block's data value. TotalTime is
				// the raw total plus " minutes", e.g. 90 gives "90 minutes", whereas
				// ToRecipeDetail passes the same total through FormatTime to get "1h 30min". Diet
				// flags compare slugs exactly and with case. CardLabel is set only when the
				// primary category slug equals "premium" ignoring case and the card has a
				// non-empty label; otherwise it is empty.
				return new RecipeSummary
				{
					Id = Int32.Parse(dto.ClientId),
					Name = dto.Title.ToPlainText(),
					Description = WebUtility.HtmlDecode(dto.Description?.FirstOrDefault()?.Data?.Value ?? string.Empty).ToPlainText(),
					WebsiteUrl = SharingUrlBuilder.Create(dto),
				    ImageUrl = dto.HeadlineImages?.Hero?.Url,
				    ThumbnailImageUrl = dto.HeadlineImages?.Thumbnail?.Url,
                    Rating = (int)Math.Round(dto.UserRatings?.Score ?? 0),
				    RatingCount = dto.UserRatings?.Count ?? 0,
                    TotalTime = dto.Time != null ? $"{dto.Time.Total} minutes" : string.Empty,
					Difficulty = dto.SkillLevel?.FirstOrDefault()?.Display ?? string.Empty,
					IsVegetarian = dto.Diets?.Any(t => t.Slug.Equals("vegetarian")) ?? false,
				    IsHealthy = dto.Diets?.Any(t => t.Slug.Equals("healthy")) ?? false,
                    SavedRecipeAdded = savedItem?.Created ??  DateTime.UtcNow,
					CardLabel = dto.PrimaryCategory?.Slug?.Equals("premium", StringComparison.OrdinalIgnoreCase) == true && dto.Card != null && !String.IsNullOrEmpty(dto.Card.Label) ? dto.Card.Label : string.Empty
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		// ------------------ Recipe Detail ---------------------

		public static IRecipeDetail ToRecipeDetail(this NewModels.DTO.Recipe dto, List<NewModels.DTO.Recipe> dtos = null)
		{
			// The optional dtos list holds related recipes that are mapped into GoesWithRecipes;
			// null gives an empty list.
			try
			{
				// Each step receives the whole Method list so it can find its own position and be
				// labelled "STEP ONE", "STEP TWO" and so on. Each nutrition value takes the first
				// entry whose label matches exactly and formats it as value, space, unit, e.g. 12
				// and "g" give "12 g"; a missing entry, data list or nutrition block gives "0".
				// PrepTime, CookTime and TimeMax* use the maximum times and TimeMin* the minimum
				// ones, while CookText is the raw total as text, or null when Time is null.
				return new RecipeDetail
				{
					Id = Int32.Parse(dto.ClientId),
					Name = dto.Title.ToPlainText(),
					Description = WebUtility.HtmlDecode(dto.Description?.FirstOrDefault()?.Data?.Value ?? string.Empty).ToPlainText(),
					WebsiteUrl = SharingUrlBuilder.Create(dto),
					ImageUrl = dto.HeadlineImages?.Hero?.Url,
                    ThumbnailImageUrl = dto.HeadlineImages?.Thumbnail?.Url,
                    Rating = (int)Math.Round(dto.UserRatings?.Score ?? 0),
					RatingCount = dto.UserRatings?.Count ?? 0,
					TotalTime = FormatTime(dto.Time?.Total),
					Difficulty = dto.SkillLevel?.FirstOrDefault()?.Display ?? string.Empty,
					IsVegetarian = dto.Diets?.Any(t => t.Slug.Equals("vegetarian")) ?? false,
				    IsHealthy = dto.Diets?.Any(t => t.Slug.Equals("healthy")) ?? false,
                    Ingredients = dto.Ingredients?
						.Select(i => i.ToIngredientsGroup())
						.Where(x => x != null)
						.ToList() ?? new List<IIngredientsGroup>(),
					Method = dto.Method?
						.Select(m => m.ToMethod(dto.Method))
						.Where(x => x != null)
						.ToList() ?? new List<IMethod>(),
					NutritionAddedSugar = dto.Nutrition?.Data?.Where(d => d.Label.Equals("sugars"))?.Select(d => $"{d.Value} {d.Unit}")?.FirstOrDefault() ?? "0",
					NutritionCarb = dto.Nutrition?.Data?.Where(d => d.Label.Equals("carbs"))?.Select(d => $"{d.Value} {d.Unit}")?.FirstOrDefault() ?? "0",
					NutritionFat = dto.Nutrition?.Data?.Where(d => d.Label.Equals("fat"))?.Select(d => $"{d.Value} {d.Unit}")?.FirstOrDefault() ?? "0",
					NutritionFibre = dto.Nutrition?.Data?.Where(d => d.Label.Equals("fibre"))?.Select(d => $"{d.Value} {d.Unit}")?.FirstOrDefault() ?? "0",
					KCalories = dto.Nutrition?.Data?.Where(d => d.Label.Equals("kcal"))?.Select(d => $"{d.Value} {d.Unit}")?.FirstOrDefault() ?? "0",
					NutritionProtein = dto.Nutrition?.Data?.Where(d => d.Label.Equals("protein"))?.Select(d => $"{d.Value} {d.Unit}")?.FirstOrDefault() ?? "0",
					NutritionSalt = dto.Nutrition?.Data?.Where(d => d.Label.Equals("salt"))?.Select(d => $"{d.Value} {d.Unit}")?.FirstOrDefault() ?? "0",
					NutritionSaturated = dto.Nutrition?.Data?.Where(d => d.Label.Equals("saturates"))?.Select(d => $"{d.Value} {d.Unit}")?.FirstOrDefault() ?? "0",
					NutritionText = dto.Nutrition?.Label,
					FreezableText = dto.FreezableLabel,
					PrepTime = FormatTime(dto.Time?.PreparationMax),
					CookTime = FormatTime(dto.Time?.CookingMax),
					TimeMaxPrep = FormatTime(dto.Time?.PreparationMax),
					TimeMaxCook = FormatTime(dto.Time?.CookingMax),
					TimeMinPrep = FormatTime(dto.Time?.PreparationMin),
					TimeMinCook = FormatTime(dto.Time?.CookingMin),
					CookText = dto.Time?.Total.ToString(),
					Serves = dto.Servings.ToServingsString(),
					IsVegan = dto.Diets?.Any(t => t.Slug.Equals("vegan")) ?? false,
					IsLowfat = dto.Diets?.Any(t => t.Slug.Equals("low-fat")) ?? false,
					IsGlutenFree = dto.Diets?.Any(t => t.Slug.Equals("gluten-free")) ?? false,
					AuthorName = dto.FirstAuthor?.DisplayName ?? string.Empty,
					AuthorSlug = dto.FirstAuthor?.Slug ?? string.Empty,
					GoesWithRecipes = CheckAndGetReciptSummary(dtos),
					Diet = dto.Diets?.Select(o => o.Slug).ToList() ?? new List<string>(),
				    MealType = dto.MealTypes?.Select(o => o.Slug).ToList() ?? new List<string>(),
				    Occasions = dto.Occasions?.Select(o => o.Slug).ToList() ?? new List<string>(),
                    Tags = dto.Tags?.Select(o => o.Slug).ToList() ?? new List<string>(),
					Categories = dto.Categories?.Select(o => o.Slug).ToList() ?? new List<string>(),
					PrimaryCategory = dto.PrimaryCategory?.Slug,
                    RecomondedRecipesIds = dto.Recommended != null && dto.Recommended.Recipes.Count() > 0 ? dto.Recommended.Recipes.ToList() : new List<string>(),
					CardLabel = dto.PrimaryCategory?.Slug?.Equals("premium", StringComparison.OrdinalIgnoreCase) == true && dto.Card != null && !String.IsNullOrEmpty(dto.Card.Label) ? dto.Card.Label : string.Empty
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Maps every related recipe with the summary mapper and drops the ones that come back
		/// null, so one bad recipe does not remove the others; null input gives an empty list.
		/// </summary>
		static List<IRecipeSummary> CheckAndGetReciptSummary(List<NewModels.DTO.Recipe> dtos = null)
		{
			var recipeSumary = dtos?.Select(d => d.ToRecipeSummary())?.ToList() ?? new List<IRecipeSummary>();
			return recipeSumary.Where(x => x != null).ToList();
		}

		/// <summary>
		/// Turns a minute count into display text. Null, 0 or a negative value gives "—"; under 60
		/// gives e.g. "45 minutes"; whole hours give e.g. "2 hours", and 60 gives "1 hours";
		/// anything else gives hours and minutes, e.g. 90 gives "1h 30min".
		/// </summary>
		static string FormatTime(int? minutes)
		{
			if (minutes.HasValue && minutes > 0)
			{
				if(minutes < 60)
				{
					return $"{minutes} minutes";
				}
				// Integer division and remainder split the total, e.g. 135 gives 2 hours with 15
				// left over, so "2h 15min".
				var hours = minutes.Value / 60;
				var remainingMinutes = minutes.Value % 60;
				if (remainingMinutes == 0)
				{
					return $"{hours} hours";
				}
				return $"{hours}h {remainingMinutes}min";
			}
			else
			{
				return "—";
			}
		}

		// ------------------ Method ---------------------

		public static IIngredientsGroup ToIngredientsGroup(this NewModels.DTO.IngredientsGroup dto)
		{
			// A null group returns null so that the callers' Where filters drop it.
			if (dto == null)
			{
				return null;
			}
			try
			{
				// Each ingredient line joins the quantity, the decoded ingredient text and the
				// decoded note with single spaces, and the spaces stay even when a part is empty,
				// e.g. "200g", "flour" and no note give "200g flour ". A null Ingredients list
				// throws and gives null.
				return new IngredientsGroup
				{
					Ingredients = dto.Ingredients
							.Select(i => (i.QuantityText ?? string.Empty) + " " + WebUtility.HtmlDecode(i.IngredientText ?? string.Empty).ToPlainText() + " " + WebUtility.HtmlDecode(i.Note ?? string.Empty).ToPlainText())
							.ToList(),
					Title = dto.Heading ?? string.Empty
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IMethod ToMethod(this NewModels.DTO.Method dto, List<NewModels.DTO.Method> methods = null)
		{
			if (dto == null)
			{
				return null;
			}
			try
			{
				// Finds the first step whose Content is equal by == to this step's Content and
				// uses its 1-based position. If nothing matches, IndexOf(null) gives -1 unless the
				// list holds a null entry, so index becomes 0 and the label reads "STEP 0".
				var method = methods?.FirstOrDefault(m => m.Content == dto.Content);
				int index = (methods?.IndexOf(method) ?? -1) + 1;

                // With no methods list, or an empty one, Step is empty. The description joins all
                // decoded content pieces with no separator and then strips tags.
                return new Models.Method
                {
                    Step = methods != null && methods.Count > 0 ? "STEP " + NumberToString(index) : string.Empty,
                    Description = string.Concat(dto.Content?
                            .Select(c => WebUtility.HtmlDecode(c.Data.Value)) ?? new List<string>())
                            .ToPlainText()
                };
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// The position comes from the first equal string, so repeated step texts share a number,
		/// e.g. ["Stir","Bake","Stir"] gives STEP ONE, STEP TWO, STEP ONE.
		/// </summary>
		public static IMethod ToMethod(this string methodContent, List<string> methods = null)
		{
			try
			{
				var method = methods?.FirstOrDefault(m => m.Equals(methodContent));
				int index = (methods?.IndexOf(method) ?? -1) + 1;
				return new Models.Method
				{
					Step = methods != null && methods.Count > 0 ? "STEP " + NumberToString(index) : string.Empty,
					Description = WebUtility.HtmlDecode(methodContent).ToPlainText()
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IUserCollection ToUserCollection(this NewModels.DTO.UserCollection dto)
		{
			try
			{
				// The image URL fills both image fields and is empty when absent. Updated is
				// stored as its default ToString text.
				return new Models.UserCollection
				{
					Id = dto.Id,
					Name = dto.title.ToPlainText(),
					WebsiteUrl = SharingUrlBuilder.Create(dto),
					ImageUrl = dto.Image?.Url ?? string.Empty,
					ThumbnailImageUrl = dto.Image?.Url ?? string.Empty,
					VanityRef = dto.vanityRef,
					Created = dto.Created,
					ServerLastUpdatedTimestamp = dto.Updated.ToString()
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static NewModels.DTO.UserCollection ToUserCollection(this IUserCollection model)
		{
			try
			{
				// Builds the outgoing DTO for creating a collection. A new Random gives an 8-digit
				// vanityRef from 10000000 to 99999998, because the upper bound of Next is
				// exclusive. The owner ids come from Settings, and the name is reused as the
				// description.
				var rand = new Random();
				return new NewModels.DTO.UserCollection
				{
					client = "bbcsyberel",
					title = model.Name.ToPlainText(),
					description = model.Name.ToPlainText(),
					userId = Settings.UserSub,
					userVanityRef = Settings.UserVanityRef,
					vanityRef = rand.Next(10000000, 99999999).ToString()
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static UserCollectionUpdateDto ToUpdateUserCollection(this IUserCollection model)
		{
			try
			{
				// Same fields as the create payload in ToUserCollection, but without a vanityRef.
				return new UserCollectionUpdateDto
				{
					client = "bbcsyberel",
					title = model.Name.ToPlainText(),
					description = model.Name.ToPlainText(),
					userId = Settings.UserSub,
					userVanityRef = Settings.UserVanityRef,
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		// ------------------ Recipe Summary ---------------------

		public static IRecipeSummary ToRecipeSummary(this UserRecipe dto, SavedItem savedItem = null)
		{
			// Member recipes have no rating data here, so Rating and RatingCount are zero, the
			// diet flags are false and IsMemberRecipe is true. TotalTime goes through FormatTime,
			// and the saved date falls back to the current UTC time.
			try
			{
				return new RecipeSummary
				{
					Id = Int32.Parse(dto.ClientId),
					Name = dto.Title.ToPlainText(),
					Description = dto.Description.ToPlainText(),
					WebsiteUrl = SharingUrlBuilder.Create(dto),
					ImageUrl = dto.Image?.Url ?? string.Empty,
					ThumbnailImageUrl = dto.Image?.Url ?? string.Empty,
                    Rating = 0,
                    RatingCount = 0,
                    TotalTime = FormatTime(dto.TotalTime),
                    Difficulty = dto.SkillLevel,
                    IsHealthy = false,
                    IsVegetarian = false,
                    IsMemberRecipe = true,
				SavedRecipeAdded = savedItem?.Created ??  DateTime.UtcNow
                };
			}
			catch (Exception)
			{
				return null;
			}
		}

		// ------------------ Recipe Detail  ---------------------

		public static IRecipeDetail ToRecipeDetail(this UserRecipe dto)
		{
			try
			{
				// Prefers the ready-made IngredientGroups. Only when that is null are the DTO
				// groups in Ingredients converted, with failed conversions dropped.
				var ingredientsGroup = dto.IngredientGroups ??
					(dto.Ingredients?
						.Select(i => i.ToIngredientsGroup())
						.Where(x => x != null)
						.ToList() ?? new List<IIngredientsGroup>());
				// Rating divides the stored rating by 20, e.g. 80 gives 4, and a missing value
				// gives 0. Steps use the string overload of ToMethod with the whole list for
				// numbering. PrimaryCategory is fixed to "recipes", and GoesWithRecipes is always
				// empty.
				return new RecipeDetail
				{
					Id = Int32.Parse(dto.ClientId),
					Name = dto.Title.ToPlainText(),
					Description = dto.Description.ToPlainText(),
					WebsiteUrl = SharingUrlBuilder.Create(dto),
					ImageUrl = dto.Image?.Url ?? string.Empty,
					Rating = dto.UserRating.GetValueOrDefault() / 20,
					RatingCount = dto.NumberOfRatings.GetValueOrDefault(),
					TotalTime = FormatTime(dto.TotalTime),
					Difficulty = dto.SkillLevel,
					IsHealthy = false,
					IsVegetarian = false,
					IsMemberRecipe = true,
					Ingredients = ingredientsGroup,
					Method = dto.Method?.Select(m => m.ToMethod(dto.Method)).Where(x => x != null).ToList() ??  new List<IMethod>(),
					FreezableText = string.Empty,
					PrepTime = FormatTime(dto.PreparationTime),
					CookTime = FormatTime(dto.CookingTime),
					TimeMaxPrep = FormatTime(dto.PreparationTime),
					TimeMaxCook = FormatTime(dto.CookingTime),
					CookText = dto.CookingTime.ToString(),
					Serves = dto.Servings.ToServingsString(),
					IsVegan = false,
					IsLowfat = false,
					IsGlutenFree = false,
					AuthorName = dto.DisplayName,
					PrimaryCategory = "recipes",
					GoesWithRecipes = new List<IRecipeSummary>()
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static UserRecipe ToUserRecipe(this INewMemberRecipe model)
		{
			try
			{
				// Builds the DTO for a new member recipe, owned by Settings.UserSub. An empty
				// image URL sends no image object. Preparation and cooking times come from the
				// minimum values, and extra time and cuisine are sent empty. A null Ingredients or
				// Method throws, giving null.
				return new UserRecipe
				{
					UserId = Settings.UserSub,
					Title = model.Name.ToPlainText(),
					Description = model.Description.ToPlainText(),
					Image = string.IsNullOrEmpty(model.ImageUrl) ? null : new NewModels.DTO.Image{ Url = model.ImageUrl },
					Ingredients = model.Ingredients
							.Select(i => i.ToIngredientsGroup())
							.Where(x => x != null)
							.ToList() ?? new List<NewModels.DTO.IngredientsGroup>(),
					Method = model.Method.Select(m => m.Value).ToList(),
					PreparationTime = model.MinPrepTime,
					CookingTime = model.MinCookingTime,
					TotalTime = model.TotalTime,
					ExtraTime = string.Empty,
					Cuisine = string.Empty,
					SkillLevel = model.Difficulty,
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static NewModels.DTO.IngredientsGroup ToIngredientsGroup(this IIngredientsGroup model)
		{
			try
			{
				// Each ingredient string becomes an Ingredient with only IngredientText set;
				// quantity, note and heading are left unset.
				return new NewModels.DTO.IngredientsGroup
				{
					Ingredients = model.Ingredients.Select(ingredient => new NewModels.DTO.Ingredient
					{
						IngredientText = ingredient
					}).ToList()
				};
			}
			catch (Exception)
			{
				return null;
			}
		}


		// ------------------ Search ---------------------

		public static IRecipeSummary ToRecipeSummary(this SearchResultItem dto)
		{
			try
			{
				// Search hits have no website URL, and the image falls back to empty. TotalTime
				// and Difficulty take the first taxonomy name. IsMemberRecipe is true only when
				// Type equals "member-recipe" exactly.
				return new RecipeSummary
				{
					Id = dto.Id,
					Name = dto.Title.ToPlainText(),
					Description = dto.Description.ToPlainText(),
					WebsiteUrl = null,
					ImageUrl = dto.Image?.Src ?? string.Empty,
					ThumbnailImageUrl = dto.Image?.Src ?? string.Empty,
					Rating = (int)Math.Round(dto.UserRatings?.StarRatingAverage ?? 0),
					RatingCount = dto.UserRatings?.StarRatingCount ?? 0,
					TotalTime = dto.Taxonomies?.TotalTime?.FirstOrDefault()?.Name ?? string.Empty,
					Difficulty = dto.Taxonomies?.Difficulty?.FirstOrDefault()?.Name ?? string.Empty,
					IsHealthy = false,
					IsVegetarian = false,
					IsMemberRecipe = !string.IsNullOrEmpty(dto.Type) && dto.Type.Equals("member-recipe")
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IInspiration ToInspiration(this IRecipeSummary recipeSummary)
		{
			try
			{
				// Inspiration holds recipe, collection and video fields, and the InspirationType
				// set here marks this one as a recipe; ToRecipeSummary(IInspiration) maps it back.
				return new Inspiration
				{
					Id = recipeSummary.Id,
					Name = recipeSummary.Name,
					Description = recipeSummary.Description,
					WebsiteUrl = recipeSummary.WebsiteUrl,
					ImageUrl = recipeSummary.ImageUrl,
					ThumbnailImageUrl = recipeSummary.ThumbnailImageUrl,
					Rating = recipeSummary.Rating,
					RatingCount = recipeSummary.RatingCount,
					TotalTime = recipeSummary.TotalTime,
					Difficulty = recipeSummary.Difficulty,
					IsHealthy = recipeSummary.IsHealthy,
					IsVegetarian = recipeSummary.IsVegetarian,
					IsMemberRecipe = recipeSummary.IsMemberRecipe,
					InspirationType = InspirationType.Recipe,
					CardLabel = recipeSummary.CardLabel,
					IsSaved = recipeSummary.IsSaved
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IInspiration ToInspiration(this IRecipeCollection recipeCollection)
		{
			try
			{
				// Marked as a collection, carrying over the recipe list, count, tags and
				// categories; ToCollection maps it back.
				return new Inspiration
				{
					Id = recipeCollection.Id,
					Recipes = recipeCollection.Recipes,
					Name = recipeCollection.Name,
					ImageUrl = recipeCollection.ImageUrl,
					ThumbnailImageUrl = recipeCollection.ThumbnailImageUrl,
					RecipeCountSummary = recipeCollection.RecipeCountSummary,
					WebsiteUrl = recipeCollection.WebsiteUrl,
					Tags = recipeCollection.Tags,
					Categories = recipeCollection.Categories,
					PrimaryCategory = recipeCollection.PrimaryCategory,
					InspirationType = InspirationType.Collection
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IInspiration ToInspiration(this IMedia media)
		{
			try
			{
				// Marked as a video, carrying over the file, size, duration and publish date that
				// ToMedia(IInspiration) reads back.
				return new Inspiration
				{
					Id = media.Id,
					Name = media.Name,
					ImageUrl = media.ImageUrl,
					ThumbnailImageUrl = media.ThumbnailImageUrl,
					Description = media.Description,
					InspirationType = InspirationType.Video,
					File = media.File,
					Height = media.Height,
					Width = media.Width,
					Duration = media.Duration,
					Pubdate = media.Pubdate
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IMedia ToMedia(this IInspiration inspiration)
		{
			try
			{
				return new NewModels.Media
				{
					Id = inspiration.Id,
					Name = inspiration.Name,
					ImageUrl = inspiration.ImageUrl,
					ThumbnailImageUrl = inspiration.ThumbnailImageUrl,
					Description = inspiration.Description,
					File = inspiration.File,
					Height = inspiration.Height,
					Width = inspiration.Width,
					Duration = inspiration.Duration,
					Pubdate = inspiration.Pubdate
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IRecipeSummary ToRecipeSummary(this IInspiration inspiration)
		{
			try
			{
				// Reverse of ToInspiration(IRecipeSummary). Fields that mapping does not carry,
				// such as the saved date, stay at their defaults.
				return new RecipeSummary
				{
					Id = inspiration.Id,
					Name = inspiration.Name,
					Description = inspiration.Description,
					WebsiteUrl = inspiration.WebsiteUrl,
					ImageUrl = inspiration.ImageUrl,
					ThumbnailImageUrl = inspiration.ThumbnailImageUrl,
					Rating = inspiration.Rating,
					RatingCount = inspiration.RatingCount,
					TotalTime = inspiration.TotalTime,
					Difficulty = inspiration.Difficulty,
					IsHealthy = inspiration.IsHealthy,
					IsVegetarian = inspiration.IsVegetarian,
					IsMemberRecipe = inspiration.IsMemberRecipe,
					CardLabel= inspiration.CardLabel,
					IsSaved = inspiration.IsSaved
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IRecipeCollection ToCollection(this IInspiration inspiration)
		{
			try
			{
				return new RecipeCollection
				{
					Id = inspiration.Id,
					Recipes = inspiration.Recipes,
					Name = inspiration.Name,
					ImageUrl = inspiration.ImageUrl,
					RecipeCountSummary = inspiration.RecipeCountSummary,
					WebsiteUrl = inspiration.WebsiteUrl,
					Tags = inspiration.Tags,
					Categories = inspiration.Categories,
					PrimaryCategory = inspiration.PrimaryCategory
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IFacet ToFacet(this FacetGroup dto)
		{
			try
			{
				// The facet is created before its items so that each item can be given the parent
				// facet and take its Key as Type.
				var facet = new Models.Facet
				{
					Id = dto.Key,
					Name = dto.DisplayName
				};
				// Null Facets gives an empty list, and items that fail to map are dropped.
				facet.Items = dto.Facets?
							.Select(x => x.ToFacetItem(facet))
							.Where(x => x != null)
							.ToList() ?? new List<IFacetItem>();
				return facet;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Mapper for FacetItem
		/// </summary>
		/// <param name="dto">Facet</param>
		/// <param name="facet">Associated Facet</param>
		public static IFacetItem ToFacetItem(this GalmeDor.NewModels.DTO.Facet dto, IFacet facet)
		{
			try
			{
				// Count becomes text, and Type repeats the parent facet's Id, which is the group's
				// Key.
				return new Models.FacetItem(facet)
				{
					Name = dto.DisplayName,
					Value = dto.Key,
					Count = dto.Count.ToString(),
					Type = facet.Id
				};
			}
			catch (Exception)
			{
				return null;
			}
		}


		/// <summary>
		/// Mapper for RecipeCollection
		/// </summary>
		/// <param name="dto">Search result item</param>
		public static IRecipeCollection ToRecipeCollection(this SearchResultItem dto)
		{
			try
			{
				// Search results typed as collections carry no recipes, a count of 0, a fixed
				// "collection" primary category and empty targeting.
				return new RecipeCollection
				{
					Id = dto.Id,
					Name = dto.Title.ToPlainText(),
					Description = dto.Description.ToPlainText(),
					WebsiteUrl = null,
					ImageUrl = dto.Image?.Src ?? string.Empty,
					Recipes = new List<IRecipeSummary>(),
					RecipeCountSummary = 0,
					Categories = dto.Categories?.Select(o => o.Slug).ToList() ?? new List<string>(),
					PrimaryCategory = "collection",
					Targeting = new Dictionary<string, string[]>()
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IRating ToRating(this RatingDto dto)
		{
			try
			{
				return new Models.Rating
				{
					Id = dto.Id,
					entityId = dto.entityId,
					entityType = dto.entityType,
					source = dto.source,
					Value = dto.rating,
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IReactionCollection ToReactionCollection(this ReactionCollectionDto dto)
		{
			try
			{
				// Only reactions with PublishStatus 1 are kept, and failed ones are dropped.
				// TotalItems is copied from the DTO, so it can differ from the number kept.
				return new ReactionCollection
				{
					Reactions = dto.Reactions.Where(x => x.PublishStatus == 1).Select(r => r.ToReaction())?.Where(x => x != null)?.ToList() ??
						new List<IReaction>(),
					TotalItems = dto.TotalItems
				};
			}
			catch (Exception)
			{
				// Unlike the other mappers, a failure here gives an empty collection with
				// TotalItems 0 rather than null.
				return new ReactionCollection
				{
					Reactions = new List<IReaction>(),
					TotalItems = 0
				};
			}
		}

		public static IReaction ToReaction(this ReactionDto dto)
		{
			try
			{
				// Replies are filtered to PublishStatus 1, like the top-level reactions. The
				// author is the single Author when present, else the first of Authors, else null.
				// A null Replies or Likes list throws, and ToReactionCollection then drops the
				// resulting null.
				return new Reaction
				{
					Replies = dto.Replies.Where(x => x.PublishStatus == 1).Select(r => r.ToReply())?.Where(x => x != null)?.ToList() ??
							new List<IReply>(),
					EntityId = dto.EntityId,
					EntityType = dto.EntityType,
					Source = dto.Source,
					Id = dto.Id,
					Body = dto.Body,
					Created = dto.Created,
					Changed = dto.Changed,
					FirstAuthor = (dto.Author != null ? dto.Author.ToAuthor() : dto.Authors?.FirstOrDefault()?.ToAuthor()),
					Likes = dto.Likes.Select(l => l.ToLike())?.Where(x => x != null)?.ToList() ?? new List<ILike>(),
					LikesCount = dto.LikesCount,
					Type = GetReactionType(dto.Type),
					PublishStatus = dto.PublishStatus
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IReply ToReply(this ReactionDto dto)
		{
			try
			{
				// Same mapping as a reaction, without nested replies.
				return new Reply
				{
					EntityId = dto.EntityId,
					EntityType = dto.EntityType,
					Source = dto.Source,
					Id = dto.Id,
					Body = dto.Body,
					Created = dto.Created,
					Changed = dto.Changed,
					FirstAuthor = (dto.Author != null ? dto.Author.ToAuthor() : dto.Authors?.FirstOrDefault()?.ToAuthor()),
					Likes = dto.Likes.Select(l => l.ToLike())?.Where(x => x != null)?.ToList() ?? new List<ILike>(),
					LikesCount = dto.LikesCount,
					Type = GetReactionType(dto.Type),
					PublishStatus = dto.PublishStatus
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IAuthor ToAuthor(this AuthorDto dto)
		{
			try
			{
				return new Author
				{
					Id = dto.Id,
					DisplayName = dto.DisplayName,
					Slug = dto.Slug,
					FirstName = dto.FirstName,
					LastName = dto.LastName,
					Name = dto.Name,
					Url = dto.Url,
					IdentityId = dto.IdentityId
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static ILike ToLike(this LikeDto dto)
		{
			try
			{
				// The author is chosen as in ToReaction: the single Author first, then the first
				// of Authors.
				return new Like
				{
					InternalId = dto.InternalId,
					Author = (dto.Author != null ? dto.Author.ToAuthor() : dto.Authors?.FirstOrDefault()?.ToAuthor())
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		// JW Player

        public static IPlaylist ToPlaylist(this PlaylistDetail dto)
		{
			try
			{
                // Url takes the Links.First value, and medias that fail to map are dropped. The
                // playlist image is the first media's image, null for an empty playlist.
                return new Playlist
				{
					Name = dto.Title,
					Description = dto.Description,
					Url = dto.Links.First,
                    Medias = dto.Playlist.Select(m => m.ToMedia())?.Where(x => x != null)?.ToList() ?? new List<IMedia>(),
					ImageUrl = dto.Playlist.FirstOrDefault()?.Image
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IMedia ToMedia(this NewModels.DTO.Media dto)
		{
			try
			{
				// Prefers the source labelled "720p" in any case, otherwise the last source in the
				// list. With no sources, File is null and Height and Width are 0; a null Sources
				// list throws, giving null.
				var source = dto.Sources.FirstOrDefault(x => String.Equals(x.Label, "720p", StringComparison.OrdinalIgnoreCase));
				if (source == null)
				{
					source = dto.Sources.LastOrDefault();
				}
				return new NewModels.Media
				{
					MediaId = dto.MediaId,
					Name = dto.Title,
					Description = dto.Description,
					ImageUrl = dto.Image,
					ThumbnailImageUrl = dto.Image,
					File = source?.File,
					Height = source?.Height ?? 0,
					Width = source?.Width ?? 0,
					Duration = dto.Duration,
					Pubdate = dto.Pubdate,
					Tags = dto.Tags
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IReaction ToReaction(this IReaction model)
		{
			try
			{
				// Rebuilds the model as fresh instances, again keeping only PublishStatus 1
				// replies and normalizing Type again, e.g. "Tip" stays "Tip". A null FirstAuthor
				// reaches ToAuthor(IAuthor), whose catch returns null, so the copy gets a null
				// author.
				return new Reaction
				{
                    Replies = model.Replies.Where(x => x.PublishStatus == 1).Select(r => r.ToReply())?.Where(x => x != null)?.ToList() ??
						new List<IReply>(),
					EntityId = model.EntityId,
					EntityType = model.EntityType,
					Source = model.Source,
					Id = model.Id,
					Body = model.Body,
					Created = model.Created,
					Changed = model.Changed,
					FirstAuthor = model.FirstAuthor.ToAuthor(),
					Likes = model.Likes.Select(l => l.ToLike())?.Where(x => x != null)?.ToList() ?? new List<ILike>(),
					LikesCount = model.LikesCount,
					Type = GetReactionType(model.Type),
					PublishStatus = model.PublishStatus
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IReply ToReply(this IReply model)
		{
			try
			{
				// Author and likes are rebuilt through the model overloads, and a null author
				// stays null.
				return new Reply
				{
					EntityId = model.EntityId,
					EntityType = model.EntityType,
					Source = model.Source,
					Id = model.Id,
					Body = model.Body,
					Created = model.Created,
					Changed = model.Changed,
					FirstAuthor = model.FirstAuthor?.ToAuthor(),
					Likes = model.Likes.Select(l => l.ToLike())?.Where(x => x != null)?.ToList() ?? new List<ILike>(),
					LikesCount = model.LikesCount,
					Type = GetReactionType(model.Type),
					PublishStatus = model.PublishStatus
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static IAuthor ToAuthor(this IAuthor model)
		{
			try
			{
				return new Author
				{
					Id = model.Id,
					DisplayName = model.DisplayName,
					Slug = model.Slug,
					FirstName = model.FirstName,
					LastName = model.LastName,
					Name = model.Name,
					Url = model.Url,
					IdentityId = model.IdentityId
				};
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static ILike ToLike(this ILike model)
		{
			try
			{
				return new Like
				{
					InternalId = model.InternalId,
					Author = model.Author?.ToAuthor()
				};
			}
			catch (Exception)
			{
				return null;
			}
		}
		
		/// <summary>
		/// Maps raw type text to one of four labels by case-sensitive substring, checked in the
		/// order Question, Tip, Comment, Reply, so "QuestionReply" gives "Question". Null, empty or
		/// unmatched text gives an empty string.
		/// </summary>
		private static string GetReactionType(string rawType)
		{
			if (string.IsNullOrEmpty(rawType)) return string.Empty;
			if (rawType.Contains("Question")) return "Question";
			if (rawType.Contains("Tip")) return "Tip";
			if (rawType.Contains("Comment")) return "Comment";
			if (rawType.Contains("Reply")) return "Reply";
			return string.Empty;
		}

        /// <summary>
        /// Prefers the DTO's DisplayText, otherwise builds text from Min and Max: Min 2 and Max 4
        /// give "Serves 2 - 4", Min 0 and Max 4 give "Serves 4", and Min 4 and Max 4 give "Serves
        /// 4". Both 0, or a null DTO, give an empty string.
        /// </summary>
        private static String ToServingsString(this Servings dto)
        {
            var servings = string.Empty;

            if (dto != null)
            {
                servings = dto.DisplayText;

                if (string.IsNullOrEmpty(servings))
                {
                    if (dto.Min > 0)
                    {
                        servings = $"Serves {dto.Min}";
                    }

                    // Max is appended only when it differs from Min, so an equal pair is shown as
                    // a single number, not a range.
                    if (dto.Max > 0 && dto.Max != dto.Min)
                    {
                        servings = !string.IsNullOrEmpty(servings) ? $"{servings} - {dto.Max}" : $"Serves {dto.Max}";
                    }
                }
            }

            return servings;
        }
        
		/// <summary>
		/// Spells 1 to 20 in capitals for step labels; any other number, including 0 and 21, falls
		/// back to digits, e.g. 21 gives "21".
		/// </summary>
		private static string NumberToString(int num) {
			switch (num) {
				case 1: return "ONE";
				case 2: return "TWO";
				case 3: return "THREE";
				case 4: return "FOUR";
				case 5: return "FIVE";
				case 6: return "SIX";
				case 7: return "SEVEN";
				case 8: return "EIGHT";
				case 9: return "NINE";
				case 10: return "TEN";
				case 11: return "ELEVEN";
				case 12: return "TWELVE";
				case 13: return "THIRTEEN";
				case 14: return "FOURTEEN";
				case 15: return "FIFTEEN";
				case 16: return "SIXTEEN";
				case 17: return "SEVENTEEN";
				case 18: return "EIGHTEEN";
				case 19: return "NINETEEN";
				case 20: return "TWENTY";
				default: return num.ToString();
			}
		}
  
        /// <summary>
        /// Null or empty input gives an empty string, which lets callers pass optional fields
        /// directly. Any &lt;...&gt; tag is removed, e.g. "&lt;b&gt;Fish &amp;amp; chips&lt;/b&gt;"
        /// gives "Fish &amp; chips".
        /// </summary>
        private static string ToPlainText(this string text)
        {
            if(string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
			// Only "&amp;" followed by a space is replaced; "&amp;" with no trailing space and all
			// other entities stay encoded.
			text = text.Replace("&amp; ", "& ");
            return Regex.Replace(text, "<[^>]+>", string.Empty);
        }
    }
}
