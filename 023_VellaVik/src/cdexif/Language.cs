/*
 * Form1 picks English only when Language.set reads ENG.
 */
namespace cdexif {
    public enum Language {
        Italian = 0,
        English = 1
    }
}
