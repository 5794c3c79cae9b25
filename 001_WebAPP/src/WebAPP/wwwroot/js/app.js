// Functions the app calls through IJSRuntime.

// ThemeService: "light", "dark" or "auto" (follows the system setting).
window.setColorMode = mode => {
    const dark = mode === 'dark' || (mode === 'auto' && window.matchMedia('(prefers-color-scheme: dark)').matches);
    document.documentElement.setAttribute('data-bs-theme', dark ? 'dark' : 'light');
};

// Clipboard component.
window.clipboardCopy = {
    copyText: text => navigator.clipboard.writeText(text)
};

// SystemContainer: canvas picture (by its element reference id) as base64 without the data-URL prefix.
window.toBase64 = id => document.querySelector(`[_bl_${id}]`).toDataURL('image/png').split(',')[1];

// BarcodeDialog: a scanner types its code as keys; the keys are joined until Enter and handed to
// the registered component's BarcodeScanned.
window.Helpers = {
    dotNetHelper: null,
    setDotNetHelper: value => { window.Helpers.dotNetHelper = value; }
};

let barcodeKeys = '';
const onBarcodeKey = e => {
    if (e.key === 'Enter') {
        const value = barcodeKeys;
        barcodeKeys = '';
        if (value && window.Helpers.dotNetHelper) window.Helpers.dotNetHelper.invokeMethodAsync('BarcodeScanned', value);
        return;
    }
    barcodeKeys += e.key;
};

window.startCapturing = () => {
    barcodeKeys = '';
    document.addEventListener('keydown', onBarcodeKey);
};

window.stopCapturing = () => {
    document.removeEventListener('keydown', onBarcodeKey);
    window.Helpers.dotNetHelper = null;
};
