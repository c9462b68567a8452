/*
 * Builds the press page by hand from a render tree. The page has a tab title, a banner, an intro
 * block with two kit download links, and a list of downloadable content sections read from a JSON
 * file. OnInitializedAsync scrolls the window to the top and then fills downloadableContentData.
 * Until that field is set, the sections area shows a loading message. Once it is set, the next
 * render walks each section and passes every item to BuildContentItem. The helper methods all
 * write into the builder they are given, so they rely on the caller's regions or reserved sequence
 * ranges to keep sequence numbers distinct.
 */
using MineZo.Client.Shared.Components;
using MineZo.Client.Shared.Graphics;
using Markdig;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Globalization;
using System.Net.Http.Json;
using System.Text.Json;

namespace MineZo.Client.Pages;

[Route("/press")]
public class Press : ComponentBase
{
	/// <summary>
	/// Text for the browser tab. TITLE below is the separate heading passed to the banner
	/// component.
	/// </summary>
	private const string PAGE_TITLE = "The Bazaar | Press";
	private const string TITLE = "Press & Media";
	private const string MID_TEXT_UPPER = "Welcome to The Bazaar:  The first free to play Hero-Builder for PC and Mac.";
	private const string MID_TEXT_LOWER = "For further questions and inquiries, please reach out to ";
	private const string MID_TEXT_EMAIL = "press@studio.example";
	/// <summary>
	/// Label, file-type tag and path for each of the two kit links that BuildMidContent renders
	/// through BuildKitLink.
	/// </summary>
	private const string PRESS_KIT = "Download Press Kit";
	private const string PRESS_KIT_TYPE = "[PDF]";
	private const string PRESS_KIT_LINK = "/files/Tempo-TheBazaar-Press.pdf?v=1.0";
	private const string LOGO_KIT = "Download Logo Kit";
	private const string LOGO_KIT_TYPE = "[PNG, PSD, EPS]";
	private const string LOGO_KIT_LINK = "/files/TheBazaar-LogoKit.zip";
	private const string LOADING = "Loading...";

	/// <summary>
	/// Defines the fadeIn and pop keyframes that the inline animation style in BuildContentItem
	/// refers to by name. It is emitted as raw markup, so its text must stay valid CSS inside a
	/// style tag.
	/// </summary>
	private const string ANIMATION_KEYFRAMES = "<style>@keyframes fadeIn {\r\n                    0% {\r\n                        opacity: 0;\r\n                    }\r\n\r\n                    100% {\r\n                        opacity: 1;\r\n                    }\r\n                }\r\n\r\n                @keyframes pop {\r\n                    0% {\r\n                        transform: scale(0);\r\n                    }\r\n\r\n                    75% {\r\n                        transform: scale(1.1);\r\n                    }\r\n\r\n                    100% {\r\n                        transform: scale(1);\r\n                    }\r\n                }\r\n            </style>";

	[Inject] private IJSRuntime JSRuntime { get; set; }
	[Inject] private HttpClient Http { get; set; }

	/// <summary>
	/// Stays null until the JSON request in OnInitializedAsync completes. A null value is what
	/// makes the render show the loading message instead of sections.
	/// </summary>
	private List<DownloadableContent>? downloadableContentData;

	/// <summary>
	/// Renders the tab title, banner, intro block and content sections in document order. Sequence
	/// numbers stay constant per call site; loops and helper calls are wrapped in regions so
	/// repeated items don't clash.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<PageTitle>(0);
		builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(0, PAGE_TITLE)));
		builder.CloseComponent();

		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "press-page-container");

		// The banner gets the page heading and inline background styles that position its image at
		// 60% height.
		builder.OpenComponent<PageTitleComponent>(4);
		builder.AddComponentParameter(5, "Title", TITLE);
		builder.AddComponentParameter(6, "CSSContainerStyles", "background: url(/images/bgArt_showdownBanner.webp); background-position: center 60% !important;");
		builder.CloseComponent();

		// Intro text and kit downloads
		builder.OpenElement(7, "div");
		builder.AddAttribute(8, "class", "press-mid-container");
		builder.AddAttribute(9, "style", "background: url(/images/bgArt_beigeClouds.webp)");
		// Passes BuildMidContent as the wrapper's child content, together with a CSS class name
		// and inline flex styles.
		builder.OpenComponent<ObserverWrapper>(10);
		builder.AddComponentParameter(11, "ClassName", "observer-fadeInSlide");
		builder.AddComponentParameter(12, "CSSStyles", "width: 100%; display: flex; flex-direction: column; align-items: center; z-index: 2;");
		builder.AddAttribute(13, "ChildContent", (RenderFragment)BuildMidContent);
		builder.CloseComponent();
		// These styles pin the fade to the bottom of the intro block and push it 15vw further
		// down.
		builder.OpenComponent<PagebreakFade>(14);
		builder.AddComponentParameter(15, "FadeColor", "var(--tan-800)");
		builder.AddComponentParameter(16, "CSSStyles", "top: unset !important ;bottom: 0 !important; transform: translateY(15vw); width: 100% !important;");
		builder.CloseComponent();
		builder.CloseElement();

		// Downloadable content sections
		builder.OpenElement(17, "div");
		builder.AddAttribute(18, "class", "press-content-container");
		builder.OpenElement(19, "div");
		builder.AddAttribute(20, "class", "press-content-sections-container");
		// The keyframes are placed inside the sections container, so they exist before any item's
		// animation style uses them.
		builder.AddMarkupContent(21, ANIMATION_KEYFRAMES);

		// Shows the loading text until the fetch finishes. It also stays if the JSON body is a
		// literal null, because the field then remains null.
		if (downloadableContentData == null)
		{
			builder.OpenElement(22, "p");
			builder.OpenElement(23, "em");
			builder.AddContent(24, LOADING);
			builder.CloseElement();
			builder.CloseElement();
		}
		else
		{
			foreach (var content in downloadableContentData)
			{
				// Every section not named exactly "Heroes" counts as an override section. This
				// changes which thumbnail classes and images BuildContentItem emits.
				bool isOverrideSection = content.Section != "Heroes";
				// Resets for each section, so the stagger delay of each section's items starts
				// again from the first item.
				int position = 0;

				// Decorative divider before each section heading: an empty div, a quatrefoil
				// graphic, and another empty div.
				builder.OpenElement(25, "div");
				builder.AddAttribute(26, "class", "press-decoration-container");
				builder.AddMarkupContent(27, "<div></div>");
				builder.OpenComponent<Quartrefoil>(28);
				builder.AddComponentParameter(29, "FillColor", "var(--brown-800)");
				builder.CloseComponent();
				builder.AddMarkupContent(30, "<div></div>");
				builder.CloseElement();

				builder.OpenElement(31, "h1");
				builder.AddContent(32, content.Section);
				builder.CloseElement();

				builder.OpenElement(33, "div");
				builder.AddAttribute(34, "class", "press-content-items-container");
				// A section whose JSON sets items to null gets a heading and an empty items
				// container.
				if (content.Items == null)
				{
					// Closes the items container opened just above, so element nesting stays
					// balanced before skipping to the next section.
					builder.CloseElement();
					continue;
				}
				foreach (var item in content.Items)
				{
					// Each item gets its own region, because BuildContentItem starts its sequence
					// numbers at 0 on every call.
					builder.OpenRegion(35);
					BuildContentItem(builder, content, item, isOverrideSection, position);
					builder.CloseRegion();
					position++;
				}
				builder.CloseElement();
			}
		}

		// Closes, in order, the sections container, the content container and the outer page
		// container.
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// Child content for the observer wrapper. It renders the intro paragraphs, then a row holding
	/// the press kit and logo kit links.
	/// </summary>
	private void BuildMidContent(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "press-mid-container-upper");
		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "press-mid-container-text");
		builder.OpenElement(4, "p");
		builder.AddAttribute(5, "class", "press-upper-text");
		builder.AddContent(6, MID_TEXT_UPPER);
		builder.CloseElement();
		builder.OpenElement(7, "p");
		builder.AddAttribute(8, "class", "press-lower-text");
		builder.AddContent(9, MID_TEXT_LOWER);
		// Separate text node, so the lead-in sentence and the bold contact text don't run
		// together.
		builder.AddContent(10, " ");
		builder.OpenElement(11, "strong");
		builder.AddContent(12, MID_TEXT_EMAIL);
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		builder.OpenElement(13, "div");
		builder.AddAttribute(14, "class", "press-mid-container-upper");
		// One region per kit link, because BuildKitLink always uses sequence numbers 0 through 12.
		builder.OpenRegion(15);
		BuildKitLink(builder, PRESS_KIT_LINK, "Download press kit", "/images/nightShops.webp", PRESS_KIT, PRESS_KIT_TYPE);
		builder.CloseRegion();
		builder.OpenRegion(16);
		BuildKitLink(builder, LOGO_KIT_LINK, "Download logo kit", "/images/painting.webp", LOGO_KIT, LOGO_KIT_TYPE);
		builder.CloseRegion();
		builder.CloseElement();
	}

	/// <summary>
	/// Renders one kit as an anchor with the download attribute. The given image is the anchor's
	/// background, and the label and file-type tag appear as two paragraphs inside it.
	/// </summary>
	private static void BuildKitLink(RenderTreeBuilder builder, string link, string title, string backgroundImage, string label, string fileTypes)
	{
		builder.OpenElement(0, "a");
		builder.AddAttribute(1, "download");
		builder.AddAttribute(2, "href", link);
		builder.AddAttribute(3, "title", title);
		builder.AddAttribute(4, "class", "press-mid-container-upper-item");
		builder.AddAttribute(5, "style", $"background: url({backgroundImage})");
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "press-mid-container-upper-item-text-wrapper");
		builder.OpenElement(8, "p");
		builder.AddContent(9, label);
		builder.CloseElement();
		builder.OpenElement(10, "p");
		builder.AddAttribute(11, "class", "press-mid-container-upper-item-text-type");
		builder.AddContent(12, fileTypes);
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// Renders one content card with a staggered entry animation, a thumbnail area, the item name
	/// and, for non-video items, one download anchor per entry in DownloadLinks. Only the sequence
	/// range 0 to 40 is used, and AddThumbnail blocks start at 11, 22 and 28 so their five numbers
	/// each don't overlap.
	/// </summary>
	private static void BuildContentItem(RenderTreeBuilder builder, DownloadableContent section, DownloadableContentItem item, bool isOverrideSection, int position)
	{
		// Items named "Icon Logo" or "Gem" ignore the override suffix. Among non-video items, they
		// still get the full thumbnail even in override sections.
		bool isVideo = item.Type == "video";
		bool isLogoItem = item.Name == "Icon Logo" || item.Name == "Gem";
		string thumbnailSuffix = isLogoItem ? "" : (isOverrideSection ? "-override" : "");

		// Stagger the entry animation of each item
		string delay = (Math.Min(position * 0.2f, 5f) + 0.8f).ToString(CultureInfo.InvariantCulture);
		// The delay is position × 0.2 s, capped at 5 s, plus 0.8 s. It is formatted with the
		// invariant culture so the CSS gets a decimal point. Position 0 starts at 0.8 s, position
		// 2 at about 1.2 s, and position 25 and every later one at 5.8 s. Both keyframe animations
		// share this delay.
		string animationStyle = $"animation: fadeIn 0.5s linear {delay}s forwards, pop 0.8s cubic-bezier(0.68, 1.13, 0.89, 0.89) {delay}s forwards;";

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "press-content-item-outer");
		builder.AddAttribute(2, "style", animationStyle);
		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "press-content-item");
		builder.OpenElement(5, "div");
		builder.AddAttribute(6, "class", "press-content-items-container-thumbnail");

		// Video cards wrap the thumbnail in an anchor that opens the external link in a new tab
		// with no referrer. An external-link badge is placed in the top-right corner.
		if (isVideo)
		{
			builder.OpenElement(7, "a");
			builder.AddAttribute(8, "href", item.ExternalLink);
			builder.AddAttribute(9, "target", "_blank");
			builder.AddAttribute(10, "rel", "noreferrer");
			// Uses sequence numbers 11 to 15, which is why the badge component starts at 17.
			AddThumbnail(builder, 11, "press-content-items-container-thumbnail-cropped" + thumbnailSuffix, item);
			builder.OpenComponent<ExternalLink>(17);
			builder.AddComponentParameter(18, "Link", item.ExternalLink);
			builder.AddComponentParameter(19, "CssStyles", "position: absolute; top: 5%; right: 5%;");
			builder.AddComponentParameter(20, "Title", item.Name);
			builder.AddComponentParameter(21, "AriaLabel", "Go to YouTube link");
			builder.CloseComponent();
			builder.CloseElement();
		}
		else
		{
			// Non-video cards show the cropped image. In the "Heroes" section, or for the logo
			// items, a second image with the full class follows it.
			AddThumbnail(builder, 22, "press-content-items-container-thumbnail-cropped" + thumbnailSuffix, item);
			if (!isOverrideSection || isLogoItem)
			{
				AddThumbnail(builder, 28, "press-content-items-container-thumbnail-full", item);
			}
		}
		builder.CloseElement();

		builder.OpenElement(34, "h2");
		builder.AddContent(35, item.Name);
		builder.CloseElement();

		// Video cards get no download anchors, so their DownloadLinks entries are ignored.
		if (!isVideo)
		{
			foreach (var downloadLink in item.DownloadLinks)
			{
				builder.OpenElement(36, "a");
				builder.AddAttribute(37, "download");
				builder.AddAttribute(38, "href", downloadLink.Value);
				// Builds the anchor title from the link key and the section name with every
				// trailing 's' removed. For example, key "PNG" in section "Logos" gives "Download
				// PNG Logo".
				builder.AddAttribute(39, "title", "Download " + downloadLink.Key + " " + section.Section.TrimEnd('s'));
				builder.AddContent(40, downloadLink.Key);
				builder.CloseElement();
			}
		}

		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// Writes one img element using sequence numbers sequence to sequence + 4. Callers must leave
	/// that whole block free. Dragging is disabled, and the item name doubles as alt text.
	/// </summary>
	private static void AddThumbnail(RenderTreeBuilder builder, int sequence, string cssClass, DownloadableContentItem item)
	{
		builder.OpenElement(sequence, "img");
		builder.AddAttribute(sequence + 1, "draggable", "false");
		builder.AddAttribute(sequence + 2, "class", cssClass);
		builder.AddAttribute(sequence + 3, "src", item.Thumbnail);
		builder.AddAttribute(sequence + 4, "alt", item.Name);
		builder.CloseElement();
	}

	/// <summary>
	/// The scroll call is awaited before the fetch, so the page is at the top before the sections
	/// load. Blazor renders the loading state while these awaits are pending and renders again when
	/// the method completes.
	/// </summary>
	protected override async Task OnInitializedAsync()
	{
		// Bring back to top of page
		await JSRuntime.InvokeVoidAsync("scrollTo", new ScrollToOptions());

		// Serializer options 
		var jsonSerializerOptions = new JsonSerializerOptions
		{
			PropertyNameCaseInsensitive = true // Enable case-insensitive property matching
		};

		// Requests press data from json file
		downloadableContentData = await Http.GetFromJsonAsync<List<DownloadableContent>>("/data/pressData.json?v=1.9", jsonSerializerOptions);
	}

	/// <summary>
	/// Serialized as the options object for the window scrollTo call. The lowercase names match the
	/// keys that function reads: top-left corner, with no smooth scrolling.
	/// </summary>
	private class ScrollToOptions
	{
		public int top { get; set; } = 0;
		public int left { get; set; } = 0;
		public string behavior { get; set; } = "instant";
	}

	/// <summary>
	/// Shape of one entry in the press JSON: a section name and its items. Case-insensitive
	/// matching lets lowercase JSON keys bind to these properties.
	/// </summary>
	public class DownloadableContent
	{
		public string Section { get; set; } = "";
		public List<DownloadableContentItem> Items { get; set; } = new List<DownloadableContentItem>();
	}

	/// <summary>
	/// One card's data. Type "video" selects the external-link layout. DownloadLinks maps the
	/// visible link text to a file path.
	/// </summary>
	public class DownloadableContentItem
	{
		public string Name { get; set; } = "";
		public string Thumbnail { get; set; } = "";
		public string Type { get; set; } = "";
		public string ExternalLink { get; set; } = "";
		public Dictionary<string, string> DownloadLinks { get; set; } = new Dictionary<string, string>();
	}

	protected async Task DownloadContent(DownloadableContent section, int index, string downloadLinkKey)
	{
		string downloadLink;

		// Check if the specified download link key exists in the Items array
		if (!section.Items[index].DownloadLinks.TryGetValue(downloadLinkKey, out downloadLink))
		{
			Console.WriteLine($"Error: Invalid download link key '{downloadLinkKey}'.");
			return;
		}

		try
		{
			// Make a GET request to retrieve the file
			using var httpClient = new HttpClient();
			using var response = await httpClient.GetAsync(downloadLink);
			response.EnsureSuccessStatusCode();

			// Read the file content as a byte array
			var fileContent = await response.Content.ReadAsByteArrayAsync();

			// Create a new file in the working directory
			var fileName = Path.GetFileName(downloadLink);
			var stream = new MemoryStream(fileContent);
			var fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
			await stream.CopyToAsync(fileStream);
			await fileStream.FlushAsync();
			fileStream.Close();
		}
		catch (HttpRequestException ex)
		{
			Console.WriteLine($"Error: {ex.Message}");
		}
	}

	private async void scrollToTop()
	{
		await JSRuntime.InvokeVoidAsync("scrollToTop", Array.Empty<object>());
	}

}
