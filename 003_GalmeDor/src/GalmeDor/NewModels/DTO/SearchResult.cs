/*
 * Search response shape: SearchResult pairs a SearchData, which holds the result items and facet
 * groups, with a Pagination value. Each FacetGroup holds Facets, each with a display name and a
 * count.
 */
using System.Collections.Generic;
using System;

namespace GalmeDor.NewModels.DTO
{
		public class SearchResultItem
		{
			public int Id { get; set; }  
			public string Type { get; set; }
			/// <summary>
			/// Servings and TotalTime are strings here, unlike the Servings and Time objects on
			/// Recipe, so no min/max values are available.
			/// </summary>
			public string Servings { get; set; }
			public string TotalTime { get; set; }
			public Image Image { get; set; }
			public string Title { get; set; }
			public string Description { get; set; }
			public Taxonomies Taxonomies { get; set; }
			public DateTime PublishDate { get; set; }
			public bool IsPremium { get; set; }
			public string Url { get; set; }
			public Author Author { get; set; }
			public List<Author> Authors { get; set; }
			public UserRatings UserRatings { get; set; }
			public List<Category> Categories { get; set; }
		}

		public class Facet
		{
			public string Key { get; set; }
			public string DisplayName { get; set; }
			/// <summary>
			/// Selected is a string on Facet but a bool on FacetGroup, and the incoming JSON must
			/// match each type.
			/// </summary>
			public string Selected { get; set; }
			public int Count { get; set; }
		}

		public class FacetGroup
		{
			public string Key { get; set; }
			public string DisplayName { get; set; }
			public bool Selected { get; set; }
			public List<Facet> Facets { get; set; }
		}

		public class SearchResult
		{
			public SearchData Data { get; set; }
			public Pagination Pagination { get; set; }
		}

		public class SearchData
		{
			public List<SearchResultItem> Results { get; set; }
			public List<FacetGroup> FacetGroups { get; set; }
		}
}
