// AboutUs and ImagesManagement write these functions in <script> blocks of their markup, which
// Blazor inserts without running, so the page shell defines them.

// Starts the About page's video, muted, since browsers autoplay only muted video.
function playVideo() {
    const video = document.getElementById("autoVideo");
    if (video) {
        video.muted = true;
        video.play().catch(err => console.warn("Autoplay failed:", err));
    }
}

// The length in seconds of the video chosen in the file input with that id; 0 when none is.
window.getVideoDuration = (inputElementId) => new Promise((resolve, reject) => {
    const input = document.getElementById(inputElementId);
    if (input.files.length == 0) {
        resolve(0);
        return;
    }
    const video = document.createElement("video");
    video.preload = "metadata";
    video.src = URL.createObjectURL(input.files[0]);
    video.onloadedmetadata = () => {
        URL.revokeObjectURL(video.src);
        resolve(video.duration);
    };
    video.onerror = () => reject("Error loading video metadata");
});
