/*
 * One helper that throws a plain Exception carrying the given message.
 */
using System;

namespace BookUploader.Helper {
    public static class MyException {
        public static void RaiseException(string Message) {
            throw new Exception(Message);
        } 
    }
}
