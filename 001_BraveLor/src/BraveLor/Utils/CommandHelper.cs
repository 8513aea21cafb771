using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace BraveLor.Utils
{
    class CommandHelper
    {
        public static string SerializeCommand(AdminCommand command)
        {
            byte[] array;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(memoryStream, command);
                memoryStream.Flush();
                memoryStream.Position = 0;
                array = memoryStream.ToArray();
            }
            return Convert.ToBase64String(array);
        }

        public static object DeserializeCommand(string serialCommand)
        {
            try
            {
                Byte[] commandBytes = Convert.FromBase64String(serialCommand);

                using (var ms = new MemoryStream(commandBytes))
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    ms.Seek(0, SeekOrigin.Begin);

                    return binaryFormatter.Deserialize(ms);
                }
            }
            catch (Exception ex)
            {
                AdminService.Log(ex);
            }
            return null;
        }
    }
}
