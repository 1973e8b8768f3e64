/*
 * Growable buffer of signed bytes that hands values back as 0–255 ints; size counts the bytes in
 * use while the array may be longer, and AppendByte doubles the array once it is full.
 */
using System;
using System.Drawing.Imaging;


sealed class ByteArray
{
    private const int INITIAL_SIZE = 32;
    private sbyte[] bytes;
    private int size;

    public bool IsEmpty
    {
        get
        {
            return size == 0;
        }
    }

    public ByteArray()
    {
        this.bytes = null;
        this.size = 0;
    }

    public ByteArray(int size)
    {
        this.bytes = new sbyte[size];
        this.size = size;
    }

    public ByteArray(sbyte[] byteArray)
    {
        this.bytes = byteArray;
        this.size = bytes.Length;

    }

    public int GetByte(int index)
    {
        // Masking undoes sign extension: a value written as 200 is stored as -56 and comes back as
        // 200.
        return bytes[index] & 0xFF;
    }

    public void SetByte(int index, int value)
    {
        bytes[index] = (sbyte)value;
    }

    public int GetSize()
    {
        return size;
    }

    public void AppendByte(int value)
    {
        if (size == 0 || size >= bytes.Length)
        {
            // Grows to at least 32 slots, otherwise to twice the used size: 32 full slots become
            // 64.
            int newSize = System.Math.Max(INITIAL_SIZE, size << 1);
            EnsureCapacity(newSize);
        }
        bytes[size] = (sbyte)value;
        size++;
    }

    public void EnsureCapacity(int capacity)
    {
        if (bytes == null || bytes.Length < capacity)
        {
            sbyte[] newArray = new sbyte[capacity];
            if (bytes != null)
                System.Array.Copy(bytes, 0, newArray, 0, bytes.Length);
            bytes = newArray;
        }
    }

    public void SetBytes(sbyte[] value, int offset, int count)
    {
        // Replaces the buffer with a copy of value[offset..offset+count) and resets the size to
        // count.
        this.bytes = new sbyte[count];
        this.size = count;
        for (int x = 0; x < count; x++)
        {
            this.bytes[x] = value[offset + x];
        }
    }
}
