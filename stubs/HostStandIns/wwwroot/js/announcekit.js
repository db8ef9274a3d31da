// Plain stand-in for the AnnounceKit "What's new" widget (a third-party service): the module Header imports.
export function removeAnnounceKit() {
    delete window.announcekit;
}

export function initAnnounceKit(config) {
    window.announcekit = { config: config, open: function () { } };
}
