// Stand-in for Google.Cloud.Firestore.DocumentReference: names one document by its path ("collection/id/...").
namespace Google.Cloud.Firestore;

public sealed class DocumentReference
{
    public DocumentReference(string path)
    {
        Path = path.Trim('/');
    }

    /// <summary>Slash-separated path of the document, e.g. "notes/12".</summary>
    public string Path { get; }

    /// <summary>The last path segment.</summary>
    public string Id => Path[(Path.LastIndexOf('/') + 1)..];

    public override string ToString() => Path;
}
