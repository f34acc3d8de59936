// The hidden-string class that ActiveCodeManagementControl calls. The control's own strings are
// hidden from a reader; this class decodes none of them: every call returns an empty string, so
// the control compiles and its jobs do not run (see README).
namespace eYO1TM7iGlKLL86lCw
{
    internal static class empvh6dZSo5pSUG8BZ
    {
        internal static string eF0YZf0gO(int id)
        {
            return string.Empty;
        }
    }
}
