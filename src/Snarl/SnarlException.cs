/*
 * An exception that carries an M_RESULT code with a fixed message; Code can read or replace the
 * code.
 */
using System;

namespace Snarl {
    public class SnarlException : Exception {
        private M_RESULT _code;

        public SnarlException(M_RESULT code)
            : base("Snarl encountered an error while processing the request") {
                _code = code;
        }

        public M_RESULT Code {
            get { return _code; }
            set { _code = value; }
        }
    }
}
