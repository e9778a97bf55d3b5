/*
 * Stores an image as raw bytes together with its length, names, type and hash.
 */
using JaltaNor.DAL.Entities.Base;

namespace JaltaNor.DAL.Entities;

public class ImageData : Entity
{
    public byte[] PngRaw { get; set; }
    public int Length { get; set; }
    public string Name { get; set; }

    public string NameUnique { get; set; }
    public string Type { get; set; }
    public string Hash { get; set; }
}
