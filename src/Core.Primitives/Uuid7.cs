namespace Core.Primitives;

/// <summary>
/// Time-ordered version-7 UUID (RFC 9562): Unix milliseconds first, so values sort by creation time.
/// </summary>
public readonly record struct Uuid7(Guid Value)
{
    public static Uuid7 New() => new(Guid.CreateVersion7());
}
