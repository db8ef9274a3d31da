/*
 * Image picker that shows a preview, lets the user choose a file, resizes it in the browser and
 * hands it back as an ImageFile built around a base64 data URL. ChangeImage resizes the chosen
 * file through resizeIBrowserFileAndGetImage, stores it in File, sets fileChanged and raises
 * OnChange; any exception goes to OnError instead. RemoveImage clears File, sets removedImage and
 * raises OnChange with null. The two private flags decide which image source is rendered and
 * whether the remove button shows. OnInitializedAsync treats a File passed in by the parent as
 * already chosen.
 */
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BaseRazorClassLibrary.Shared;

public class InputImageFile : ComponentBase
{
	[Parameter]
	public ImageFile? File { get; set; }
	[Parameter]
	public string? InitialImageUrl { get; set; }
	[Parameter]
	public EventCallback<ImageFile?> OnChange { get; set; }
	[Parameter]
	public EventCallback<Exception> OnError { get; set; }
	/// <summary>
	/// The list is joined with commas into the input's accept attribute and the help text, so with
	/// the defaults both read ".jpg, .jpeg, .png, .webp".
	/// </summary>
	[Parameter]
	public List<string> AllowedFileTypes { get; set; } = new()
	{
		".jpg",
		".jpeg",
		".png",
		".webp"
	};
	/// <summary>
	/// These are upper bounds for RequestImageFileAsync, which scales the image to fit within them
	/// while keeping its aspect ratio. For example, a 4000x3000 photo scales by min(1920/4000,
	/// 1080/3000) = 0.36 to 1440x1080.
	/// </summary>
	[Parameter]
	public int ResizeWidth { get; set; } = 1920;
	[Parameter]
	public int ResizeHeight { get; set; } = 1080;
	/// <summary>
	/// Width and Height are the preview size in pixels, used only in the img style; they do not
	/// affect the resize.
	/// </summary>
	[Parameter]
	public int Width { get; set; } = 25;
	[Parameter]
	public int Height { get; set; } = 25;
	/// <summary>
	/// Shown when no file is chosen and InitialImageUrl is null or has been removed.
	/// </summary>
	[Parameter]
	public string DefaultFileSource { get; set; } = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iOTAwIiBoZWlnaHQ9IjkwMCIgdmlld0JveD0iMCAwIDkwMCA5MDAiIGZpbGw9Im5vbmUiIHhtbG5zPSJodHRwOi8vd3d3LnczLm9yZy8yMDAwL3N2ZyI+CjxyZWN0IHdpZHRoPSI5MDAiIGhlaWdodD0iOTAwIiBmaWxsPSJ3aGl0ZSIvPgo8ZyBjbGlwLXBhdGg9InVybCgjY2xpcDBfNjE2XzYpIj4KPHBhdGggZD0iTTMyOC4wNjMgNTg5LjU1OUMyOTMuOTc3IDU4OS41NTkgMjYzLjY1NiA1NjcuNzM0IDI1Mi42NDYgNTM1LjI0MkwyNTEuOTAyIDUzMi43OTRDMjQ5LjMwNSA1MjQuMTkgMjQ4LjIxNyA1MTYuOTU0IDI0OC4yMTcgNTA5LjcxNFYzNjQuNTQxTDE5Ni41NjMgNTM2Ljk2NkMxODkuOTIgNTYyLjMyNyAyMDUuMDU5IDU4OC42MiAyMzAuNDU5IDU5NS42MjZMNTU5LjcwMSA2ODMuNzk5QzU2My44MTEgNjg0Ljg2MyA1NjcuOTIgNjg1LjM3NCA1NzEuOTY3IDY4NS4zNzRDNTkzLjE3MiA2ODUuMzc0IDYxMi41NDggNjcxLjMgNjE3Ljk3OSA2NTAuNTU5TDYzNy4xNjEgNTg5LjU1OUgzMjguMDYzWiIgZmlsbD0iI0RDRTVGMSIvPgo8cGF0aCBkPSJNMzg2LjYxOCAzNjUuOTkxQzQxMC4xMDQgMzY1Ljk5MSA0MjkuMiAzNDYuODkyIDQyOS4yIDMyMy40MDZDNDI5LjIgMjk5LjkyIDQxMC4xMDQgMjgwLjgyIDM4Ni42MTggMjgwLjgyQzM2My4xMzIgMjgwLjgyIDM0NC4wMzIgMjk5LjkyIDM0NC4wMzIgMzIzLjQwNkMzNDQuMDMyIDM0Ni44OTIgMzYzLjEzMiAzNjUuOTkxIDM4Ni42MTggMzY1Ljk5MVoiIGZpbGw9IiNEQ0U1RjEiLz4KPHBhdGggZD0iTTY1Mi43NjggMjE2Ljk0NEgzMzMuMzg1QzMwNC4wNDcgMjE2Ljk0NCAyODAuMTU2IDI0MC44MzUgMjgwLjE1NiAyNzAuMTc3VjUwNC4zODhDMjgwLjE1NiA1MzMuNzMgMzA0LjA0NyA1NTcuNjIxIDMzMy4zODUgNTU3LjYyMUg2NTIuNzY4QzY4Mi4xMSA1NTcuNjIxIDcwNi4wMDEgNTMzLjczIDcwNi4wMDEgNTA0LjM4OFYyNzAuMTc3QzcwNi4wMDEgMjQwLjgzNSA2ODIuMTEgMjE2Ljk0NCA2NTIuNzY4IDIxNi45NDRWMjE2Ljk0NFpNMzMzLjM4NSAyNTkuNTI5SDY1Mi43NjhDNjU4LjY0NyAyNTkuNTI5IDY2My40MTUgMjY0LjI5NyA2NjMuNDE1IDI3MC4xNzdWNDIxLjMzTDU5Ni4xNTUgMzQyLjg0NUM1ODkuMDIgMzM0LjQ3OCA1NzguNjkyIDMzMC4wMDYgNTY3LjYgMzI5Ljc1M0M1NTYuNTcxIDMyOS44MTUgNTQ2LjIyNCAzMzQuNzEyIDUzOS4xNTUgMzQzLjE4OEw0NjAuMDc0IDQzOC4xMDZMNDM0LjMxMSA0MTIuNDA2QzQxOS43NDkgMzk3Ljg0NCAzOTYuMDQ5IDM5Ny44NDQgMzgxLjUwNyA0MTIuNDA2TDMyMi43NDEgNDcxLjE1MlYyNzAuMTc3QzMyMi43NDEgMjY0LjI5NyAzMjcuNTEgMjU5LjUyOSAzMzMuMzg1IDI1OS41MjlWMjU5LjUyOVoiIGZpbGw9IiNEQ0U1RjEiLz4KPC9nPgo8ZGVmcz4KPGNsaXBQYXRoIGlkPSJjbGlwMF82MTZfNiI+CjxyZWN0IHdpZHRoPSI1MTEiIGhlaWdodD0iNTExIiBmaWxsPSJ3aGl0ZSIgdHJhbnNmb3JtPSJ0cmFuc2xhdGUoMTk1IDE5NSkiLz4KPC9jbGlwUGF0aD4KPC9kZWZzPgo8L3N2Zz4K";
	[Parameter]
	public bool AllowImageRemoval { get; set; } = true;
	[Parameter]
	public string BackgroundFit { get; set; } = "contain";
	[Inject]
	private IStringLocalizer<Resources> generalLocalizer { get; set; } = default!;

	/// <summary>
	/// True while File holds an image that should be previewed; it is set only right after File
	/// gets a non-null value.
	/// </summary>
	private bool fileChanged = false;
	/// <summary>
	/// Set once the user removes the image and never cleared, so InitialImageUrl is not shown again
	/// for the life of this component.
	/// </summary>
	private bool removedImage = false;

	protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
	{
		// Computed on every render so that changes to AllowedFileTypes appear in both accept and
		// the help text.
		string allowedFileTypesText = string.Join(", ", AllowedFileTypes.ToArray());

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "image-input image-input-outline position-relative");
		builder.AddAttribute(2, "data-kt-image-input", "true");
		builder.OpenElement(3, "img");
		builder.AddAttribute(4, "style", $"object-fit: {BackgroundFit};\n        max-width: min(100%, {Width}px);\n        max-height: min(100%, {Height}px);\n        aspect-ratio: {Width}/{Height};\n        width: {Width}px;\n        height: {Height}px;");
		builder.AddAttribute(5, "class", "image-input-wrapper p-3");
		// The source is chosen in order: the chosen File when fileChanged is set, else
		// InitialImageUrl unless it is null or removed, else DefaultFileSource. For example, with
		// an initial URL, removing the image leaves fileChanged false and removedImage true, so
		// the default image shows. Choosing a file afterwards sets fileChanged again, and the new
		// image wins. The ! operator relies on fileChanged being set only when File holds a value.
		builder.AddAttribute(6, "src", fileChanged
			? File!.Base64Uri
			: InitialImageUrl is not null && !removedImage ? InitialImageUrl : DefaultFileSource);
		builder.AddAttribute(7, "loading", "lazy");
		builder.CloseElement();
		builder.AddMarkupContent(8, "\n\n    \n    ");
		builder.OpenElement(9, "label");
		builder.AddAttribute(10, "class", "btn btn-icon btn-circle btn-active-color-primary bg-body shadow w-25px h-25px position-absolute top-0 end-0");
		builder.AddAttribute(11, "style", "flex-shrink: 0;");
		builder.AddAttribute(12, "data-kt-image-input-action", "change");
		builder.AddAttribute(13, "data-bs-toggle", "tooltip");
		builder.AddAttribute(14, "title", generalLocalizer["ChangeImage"].Value);
		builder.AddMarkupContent(15, "<i class=\"bi bi-pencil-fill fs-7\"></i>\n        ");
		builder.OpenComponent<InputFile>(16);
		// The lambda routes the input's change event to ChangeImage. Because this component is the
		// callback receiver, it re-renders after the handler finishes.
		builder.AddComponentParameter(17, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, (args) => ChangeImage(args)));
		builder.AddComponentParameter(18, "name", "favicon");
		builder.AddComponentParameter(19, "accept", allowedFileTypesText);
		builder.CloseComponent();
		builder.AddMarkupContent(20, "\n        <input type=\"hidden\" name=\"favicon_remove\">");
		builder.CloseElement();
		builder.AddMarkupContent(21, "\n\n    \n    ");
		builder.OpenElement(22, "span");
		builder.AddAttribute(23, "class", "btn btn-icon btn-circle btn-active-color-primary bg-body shadow w-25px h-25px position-absolute bottom-0 end-0");
		builder.AddAttribute(24, "data-kt-image-input-action", "cancel");
		builder.AddAttribute(25, "data-bs-toggle", "tooltip");
		builder.AddAttribute(26, "title", generalLocalizer["Cancel"].Value);
		builder.AddMarkupContent(27, "<i class=\"bi bi-x fs-2\"></i>");
		builder.CloseElement();
		builder.AddMarkupContent(28, "\n    ");
		builder.OpenElement(29, "span");
		// The remove button gets d-none unless a file has been chosen and removal is allowed, so
		// an InitialImageUrl shown alone cannot be removed here.
		builder.AddAttribute(30, "class", "btn btn-icon btn-circle btn-active-color-primary bg-body shadow w-25px h-25px position-absolute bottom-0 end-0 " + (fileChanged && AllowImageRemoval ? string.Empty : "d-none"));
		builder.AddAttribute(31, "data-kt-image-input-action", "remove");
		builder.AddAttribute(32, "data-bs-toggle", "tooltip");
		builder.AddAttribute(33, "title", generalLocalizer["RemoveImage"].Value);
		builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => RemoveImage()));
		builder.AddMarkupContent(35, "<i class=\"bi bi-x fs-2\"></i>");
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(36, "\n");
		builder.OpenElement(37, "div");
		builder.AddAttribute(38, "class", "form-text");
		builder.AddContent(39, generalLocalizer["AllowedFileTypesText"].Value);
		builder.AddContent(40, ": ");
		builder.AddContent(41, allowedFileTypesText);
		builder.CloseElement();
	}

	/// <summary>
	/// A File already supplied by the parent counts as chosen, so the first render previews it
	/// instead of InitialImageUrl.
	/// </summary>
	protected override async Task OnInitializedAsync()
	{
		if (File is not null)
		{
			this.fileChanged = true;
		}
	}

	/// <summary>
	/// File and fileChanged are set before OnChange so that the preview and the parent agree. If
	/// resizing or reading throws, neither is touched and the previous image stays. An exception
	/// thrown by OnChange itself also lands in OnError, but the new image is kept.
	/// </summary>
	private async Task ChangeImage(InputFileChangeEventArgs evt)
	{
		try
		{
			this.File = await this.resizeIBrowserFileAndGetImage(evt.File);
			this.fileChanged = true;
			await this.OnChange.InvokeAsync(this.File);
		}
		catch (Exception ex)
		{
			await this.OnError.InvokeAsync(ex);
		}
	}

	/// <summary>
	/// After this the re-render shows DefaultFileSource, because fileChanged is false and
	/// removedImage blocks InitialImageUrl. The parent learns of the removal through a null
	/// OnChange.
	/// </summary>
	private async Task RemoveImage()
	{
		this.File = null;
		this.removedImage = true;
		this.fileChanged = false;
		await this.OnChange.InvokeAsync(null);
	}

	/// <summary>
	/// Asks the browser for a resized copy in the original content type and reads it fully into
	/// memory. It then builds the ImageFile from the original file name, the data URL, the resized
	/// file and the content type.
	/// </summary>
	private async Task<ImageFile> resizeIBrowserFileAndGetImage(IBrowserFile browserFile)
	{
		var resizedImageFile = await browserFile.RequestImageFileAsync(browserFile.ContentType, this.ResizeWidth, this.ResizeHeight);

		// The buffer is sized from the Size the resized file reports.
		byte[] buffer = new byte[resizedImageFile.Size];
		// OpenReadStream throws when the file is larger than 512000 bytes, and ChangeImage passes
		// that exception to OnError.
		using var stream = resizedImageFile.OpenReadStream(512000);
		int totalRead = 0;
		// ReadAsync may return fewer bytes than requested, so the loop keeps reading into the
		// remaining slice until the buffer is full. A zero read means the stream has ended and
		// stops the loop.
		while (totalRead < buffer.Length)
		{
			int read = await stream.ReadAsync(buffer.AsMemory(totalRead));
			if (read == 0)
			{
				break;
			}
			totalRead += read;
		}

		// For example, a PNG gives "data:image/png;base64," followed by the encoded bytes.
		string imageDataUrl = $"data:{browserFile.ContentType};base64,{Convert.ToBase64String(buffer)}";

		return new ImageFile(browserFile.Name, imageDataUrl, resizedImageFile, browserFile.ContentType);
	}
}
