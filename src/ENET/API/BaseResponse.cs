namespace ENET.API
{
    /// <summary>
    /// Fields every answer of the server carries. status: 1 done, 2 unknown token, 3 client too
    /// old, 0 refused with the ids of the error texts in errors.
    /// </summary>
    [System.Serializable]
    public class BaseResponse
    {
        public int status;
        public string message;
        public int[] errors;
    }
}
