// Stand-in for BlazorDownloadFile's script: saves the streamed bytes as a file named fileName.
export async function downloadFile(fileName, contentType, streamRef) {
    const blob = new Blob([await streamRef.arrayBuffer()], { type: contentType });
    const url = URL.createObjectURL(blob);
    const a = document.createElement('a');
    a.href = url;
    a.download = fileName;
    document.body.appendChild(a);
    a.click();
    a.remove();
    URL.revokeObjectURL(url);
}
