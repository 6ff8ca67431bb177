/*
 * Lets an administrator manage preview images and videos held by the image service: both lists
 * load on start, and each is fetched again after every successful add or delete. An image choice
 * is checked for type, read into a base64 data URL for preview, then read again from the browser
 * file for a multipart upload. A video choice is checked for type and, through a JavaScript call,
 * for duration before it is kept. Uploading a video runs a timed progress loop next to the
 * request. The selection fields are what tie each choose step to its add step.
 */
using Domain.DataTransfareObject;
using Domain.DatabaseModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.IO;
using ClientSide.Services;
using ClientSide.Services.InterFace;
using ClientSide.Services.Class;

namespace ClientSide.Components.AdminComponents
{
    public partial class ImagesManagement
    {
        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        [Inject] private AlertService _Alert { get; set; }
        [Inject] private IImageService _ImageService { get; set; }

        /// <summary>
        /// Each list is replaced only when a load succeeds with a value; after a failed load it
        /// keeps its last contents.
        /// </summary>
        private List<PreviewImageModel> images = new();
        private List<PreviewImageModel> videos = new();

        /// <summary>
        /// Set only after the image has been read and converted, so AddImage sees either both image
        /// fields or neither set for the current choice.
        /// </summary>
        private IBrowserFile? newImageFile;
        private string? newImageBase64;

        private bool showLargeImage = false;
        private string? largeImageBase64 = null;

        private IBrowserFile? selectedVideoFile;
        private string? videoFileName;
        private bool isUploadingVideo = false;
        /// <summary>
        /// Percentage for the progress display, from 0 to 100, written by the background loop in
        /// AddVideo and by AddVideo itself.
        /// </summary>
        private int uploadProgress = 0;

        /// <summary>
        /// False after a successful add, because AddImage resets the preview string to empty.
        /// </summary>
        private bool CanAddNewImage => !string.IsNullOrWhiteSpace(newImageBase64)
;
        // ✅ تحميل الصور والفيديوهات عند تهيئة الصفحة
        protected override async Task OnInitializedAsync()
        {
            // Images are loaded first, and videos only after the image request has finished.
            await LoadImages();
            await LoadVideos();
        }

        private async Task LoadImages()
        {
            var response = await _ImageService.GetImages();
            if (response.IsSucceeded && response.Value != null)
            {
                images = response.Value;
            }
        }

        private async Task LoadVideos()
        {
            var response = await _ImageService.GetVideos();
            if (response.IsSucceeded && response.Value != null)
            {
                videos = response.Value;
            }
        }

        #region Upload Image Section

        private async Task OnSelectNewImage(InputFileChangeEventArgs e)
        {
            var file = e.File;
            if (file is not null)
            {
                // A wrong type returns at once, so any image chosen earlier and its preview are
                // kept.
                if (!file.ContentType.StartsWith("image/"))
                {
                    _Alert.ShowAlert("الرجاء اختيار ملف صورة فقط!", AlertType.Error);
                    return;
                }

                using var ms = new MemoryStream();
                // Files over 5 * 1024 * 1024 = 5,242,880 bytes make this read throw instead of
                // returning a truncated copy, and the alert says so.
                try
                {
                    await using var stream = file.OpenReadStream(5 * 1024 * 1024);
                    await stream.CopyToAsync(ms);
                }
                catch (IOException ex)
                {
                    _Alert.ShowAlert("فشل في قراءة الصورة: " + ex.Message, AlertType.Error);
                    return;
                }

                // For example, a PNG gives "data:image/png;base64," followed by the encoded bytes.
                newImageBase64 = $"data:{file.ContentType};base64,{Convert.ToBase64String(ms.ToArray())}";
                newImageFile = file;
            }
        }

        private async Task AddImage()
        {
            if (newImageFile is not null)
            {
                MultipartFormDataContent content = new MultipartFormDataContent();
                // The file is opened a second time here with the same 5 MB limit, apart from the
                // preview read.
                using var stream = newImageFile.OpenReadStream(5 * 1024 * 1024);
                var fileContent = new StreamContent(stream);
                fileContent.Headers.ContentType = new MediaTypeHeaderValue(newImageFile.ContentType);

                // The image part is sent under the form field name "File", with the browser's file
                // name.
                content.Add(fileContent, "File", newImageFile.Name);

                var newImage = new CreatePreviewImageDto
                {
                    File = content
                };


                var response = await _ImageService.AddImage(newImage);
                if (response.IsSucceeded)
                {
                    _Alert.ShowAlert("تمت إضافة الصورة بنجاح", AlertType.Success);
                    newImageBase64 = string.Empty;
                    newImageFile = null;

                    await LoadImages(); // ✅ تحديث القائمة بعد عملية الإضافة
                }
                else
                {
                    _Alert.ShowAlert(response.Comment ?? "فشل في إضافة الصورة", AlertType.Error);
                }
            }
        }

        /// <summary>
        /// On failure the list is not reloaded, and the service's comment is shown if it has one.
        /// </summary>
        private async Task DeleteImage(int id)
        {
            var response = await _ImageService.RemoveImage(id);
            if (response.IsSucceeded)
            {
                _Alert.ShowAlert("تم حذف الصورة بنجاح", AlertType.Success);
                await LoadImages(); // ✅ تحديث القائمة بعد عملية الحذف
            }
            else
            {
                _Alert.ShowAlert(response.Comment ?? "فشل في حذف الصورة", AlertType.Error);
            }
        }

        #endregion

        #region Large Image Modal

        private void ShowLargeImage(string base64Url)
        {
            showLargeImage = true;
            largeImageBase64 = base64Url;
        }

        /// <summary>
        /// Clears the URL to an empty string, not null.
        /// </summary>
        private void CloseLargeImage()
        {
            showLargeImage = false;
            largeImageBase64 = string.Empty;
        }

        #endregion

        #region Upload Video Section

private async Task OnSelectNewVideo(InputFileChangeEventArgs e)
{
    var file = e.File;
    if (file is not null)
    {
        // A rejected type also clears any earlier selection, so AddVideo cannot upload an older
        // file.
        if (!file.ContentType.StartsWith("video/"))
        {
            _Alert.ShowAlert("الرجاء اختيار ملف فيديو فقط!", AlertType.Error);
            selectedVideoFile = null;
            videoFileName = null;
            return;
        }

        // استدعاء JS لجلب مدة الفيديو
        try
        {
            // Passes the string "videoInput" to the page's getVideoDuration function and expects a
            // number of seconds.
            double duration = await JSRuntime.InvokeAsync<double>("getVideoDuration", "videoInput");
            // Exactly 20 seconds is accepted; anything above it clears the selection.
            if (duration > 20)
            {
                _Alert.ShowAlert("الرجاء اختيار فيديو لا يتجاوز 20 ثانية!", AlertType.Error);
                selectedVideoFile = null;
                videoFileName = null;
                return;
            }
        }
        catch (Exception ex)
        {
            // Any failure of the duration check also clears the selection, so a video is kept only
            // after its duration has been read.
            _Alert.ShowAlert("فشل التحقق من مدة الفيديو: " + ex.Message, AlertType.Error);
            selectedVideoFile = null;
            videoFileName = null;
            return;
        }

        selectedVideoFile = file;
        videoFileName = file.Name;
    }
}

/// <summary>
/// Does nothing without a selected video, so it relies on OnSelectNewVideo having accepted a file.
/// </summary>
private async Task AddVideo()
{
    if (selectedVideoFile is null)
        return;

    try
    {
        isUploadingVideo = true;
        uploadProgress = 0;

        // شغّل نبض تقدم وهمي حتى 90%
        var progressTask = Task.Run(async () =>
        {
            // From 0, adding 5 every 300 ms reaches 90 after 18 steps, about 5.4 seconds. The loop
            // stops sooner once isUploadingVideo turns false. It runs off the render thread, so it
            // redraws through InvokeAsync.
            while (isUploadingVideo && uploadProgress < 90)
            {
                await Task.Delay(300);
                uploadProgress += 5; // زيادة 5 بالمائة كل 300 ميلي ثانية
                await InvokeAsync(StateHasChanged);
            }
        });

        // Videos up to 100 * 1024 * 1024 = 104,857,600 bytes can be read.
        using var stream = selectedVideoFile.OpenReadStream(maxAllowedSize: 100 * 1024 * 1024);
        var content = new MultipartFormDataContent();
        var fileContent = new StreamContent(stream);
        fileContent.Headers.ContentType = new MediaTypeHeaderValue(selectedVideoFile.ContentType);

        // Videos go under the lowercase field name "file".
        content.Add(fileContent, "file", selectedVideoFile.Name);

        var result = await _ImageService.AddVideo(content);

        // Clearing this flag first is what lets the loop end before it is awaited on the next
        // line.
        isUploadingVideo = false;

        await progressTask; // نتأكد من توقف النبض
        // Set once the loop has stopped, so its last step can't push the bar past 100.
        uploadProgress = 100;

        if (result.IsSucceeded)
        {
            _Alert.ShowAlert("تم رفع الفيديو بنجاح", AlertType.Success);
            selectedVideoFile = null;
            videoFileName = null;

            await LoadVideos();
        }
        else
        {
            _Alert.ShowAlert(result.Comment ?? "فشل في رفع الفيديو", AlertType.Error);
        }
    }
    catch (Exception ex)
    {
        // On an exception the progress task is not awaited, and uploadProgress keeps its last
        // value.
        isUploadingVideo = false;
        _Alert.ShowAlert("حدث خطأ أثناء رفع الفيديو: " + ex.Message, AlertType.Error);
    }
}

private async Task DeleteVideo(int id)
{
    var response = await _ImageService.DeleteVideo(id);
    if (response.IsSucceeded)
    {
        _Alert.ShowAlert("تم حذف الفيديو بنجاح", AlertType.Success);
        await LoadVideos();
        // Asks for a redraw after the reload, so the shorter list is shown.
        await InvokeAsync(StateHasChanged); // تحديث الواجهة
    }
    else
    {
        _Alert.ShowAlert(response.Comment ?? "فشل في حذف الفيديو", AlertType.Error);
    }
}

        #endregion
    }
}
