namespace DecoderLibrary
{
    /// <summary>
    /// Незавершенная последняя запись профиля из предыдущего блока ответа, которую
    /// ClassFunctionDecoder дописывает к началу следующего блока.
    /// </summary>
    public static class RemainderAnswer
    {
        public static string remainderAnswer0702 = string.Empty;
    }
}
